/*
 * Request identical in shape to the connect response and to ClientSetting.
 */
namespace ServiceContracts.Hovtp
{
    public class ConnectClientRequest : ConnectClientResponse
    {
    }
}
