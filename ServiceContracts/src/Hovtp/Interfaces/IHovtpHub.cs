/*
 * Hub contract for clients to connect and disconnect, read and save settings, and query the
 * connection state, with each call using its own request and response type.
 */
namespace ServiceContracts.Hovtp.Interfaces
{
    public interface IHovtpHub
    {
        ConnectClientResponse ConnectClient(ConnectClientRequest request);

        DisconnectClientResponse DisconnectClient(DisconnectClientRequest request);

        GetHovtpSettingResponse GetHovtpSettings(GetHovtpSettingRequest request);

        SaveHovtpSettingResponse SaveHovtpSettings(SaveHovtpSettingRequest request);

        GetConnectionStateResponse GetConnectionState(GetConnectionStateRequest request);
    }
}
