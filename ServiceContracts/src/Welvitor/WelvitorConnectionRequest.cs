/*
 * Request sharing the response's main and backup connections.
 */
namespace ServiceContracts.Welvitor
{
    public class WelvitorConnectionRequest : WelvitorConnectionResponse
    {
    }
}
