/*
 * Internal service initialized with a participant id, a participant name and remote-admin
 * settings.
 */
using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Infrastructure.Interfaces.RemoteAdmin;

internal interface IParticipantRemoteAdminManager : I_InternalService
{
    void Initialize(string participantId, string participantName, RemoteAdminSettings settings);
}
