/*
 * Response carrying exactly the ClientSetting fields, with nothing added.
 */
namespace ServiceContracts.Hovtp
{
    public class ConnectClientResponse : ClientSetting
    {
    }
}
