using DradeZa.Feed.Infrastructure.Interfaces.RemoteAdmin;

namespace DradeZa.Calvilia.RemoteAdmin.Interface.Commands.Global
{
    /// <summary>
    /// Remote administration command that resets the bus endpoint of a participant (an empty
    /// participant id addresses every participant).
    /// </summary>
    public class ResetEndpoint : IRemoteAdminCommand
    {
        public string ParticipantId { get; set; }
    }
}
