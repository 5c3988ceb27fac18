/*
 * Wraps an HTTP client for several connections: connect or disconnect by SettingDto, query state
 * by Guid, broadcast messages, and raise an event with ConnectionStateDto updates.
 */
using System;
using ServiceContracts.Hovtp.Models;
using System.Collections.Generic;

namespace MelbeVex.Infrastructure.Common.Connections;

public interface IHttpOvtpClientWrapper
{
	void ConnectToClient(SettingDto settingDto);
	event Action<ConnectionStateDto> CurrentStateEvent;
	void DisconnectFromClient(SettingDto settingDto);
	ConnectionStateDto GetConnectionState(Guid connectionId);
	/// <summary>
	/// Takes an extended and a non-extended form of the same message plus extra headers; isClock is
	/// false when omitted.
	/// </summary>
	void SendMessageToAllClients(string messageExtended, string messageNotExtended, Dictionary<string, string> additionalHeaders, bool isClock = false);
}
