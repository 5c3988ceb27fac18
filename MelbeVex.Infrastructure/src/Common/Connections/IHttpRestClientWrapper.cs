/*
 * Contract for connecting and disconnecting clients described by a SettingDto, reading a
 * connection's state by id, raising state changes through CurrentStateEvent, and sending one
 * message to every client in an extended and a non-extended form.
 */
using ServiceContracts.Hovtp.Models;

namespace MelbeVex.Infrastructure.Common.Connections;

public interface IHttpRestClientWrapper
{
    void ConnectToClient(SettingDto settingDto);
    event Action<ConnectionStateDto>? CurrentStateEvent;
    void DisconnectFromClient(SettingDto settingDto);
    ConnectionStateDto GetConnectionState(Guid connectionId);
    void SendMessageToAllClients(string messageExtended, string messageNotExtended, bool isClock = false);
}
