/*
 * Empty response type with no properties.
 */
namespace ServiceContracts.Odf
{
    public class SetEnviromentStateResponse
    {
    }
}
