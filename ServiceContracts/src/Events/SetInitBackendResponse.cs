/*
 * Empty response type with no properties.
 */
namespace ServiceContracts.Events
{
    public class SetInitBackendResponse
    {
    }
}
