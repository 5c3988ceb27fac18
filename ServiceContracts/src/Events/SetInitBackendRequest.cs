/*
 * Empty request with no properties; the type alone is the message.
 */
namespace ServiceContracts.Events
{
    public class SetInitBackendRequest
    {
    }
}
