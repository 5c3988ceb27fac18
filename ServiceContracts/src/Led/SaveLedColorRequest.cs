/*
 * Request reusing the response's single LedColor property.
 */
namespace ServiceContracts.Led
{
    public class SaveLedColorRequest : GetLedColorResponse
    {
    }
}
