using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Feed.Infrastructure.Definitions;
using DradeZa.Feed.Infrastructure.Interfaces.RemoteAdmin;

namespace DradeZa.Feed.Infrastructure.Models.RemoteAdmin
{
    /// <summary>
    /// Base of the remote administration commands. Commands travel as JSON inside a request or
    /// reply, named by their full type name, and are looked up in this assembly.
    /// </summary>
    public abstract class RemoteAdminCommand : IRemoteAdminCommand
    {
        public string ParticipantId { get; set; }
    }

    /// <summary>
    /// Connects or disconnects the bus endpoint of a participant.
    /// </summary>
    public class ConnectDisconnect : RemoteAdminCommand
    {
        public bool Connect { get; set; }
    }

    /// <summary>
    /// Deletes the state information of a topic; Force also deletes instances of other writers.
    /// </summary>
    public class DeleteData : RemoteAdminCommand
    {
        public string TopicName { get; set; }

        public bool Force { get; set; }
    }

    /// <summary>
    /// Resets the bus endpoint of a participant; it must be disconnected first.
    /// </summary>
    public class ResetEndpoint : RemoteAdminCommand
    {
    }

    /// <summary>
    /// The state of an endpoint, sent back as reply to every command.
    /// </summary>
    public class EndpointStatus : RemoteAdminCommand
    {
        public string ParticipantName { get; set; }

        public bool Connected { get; set; }

        public bool Deleted { get; set; }

        public bool Reset { get; set; }

        public bool Error { get; set; }

        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// A remote administration request on the bus; an empty participant id addresses every
    /// participant.
    /// </summary>
    public class RemoteAdminRequestCommand : IDataTransportType
    {
        public const string TopicName = Constants.RemoteAdmin.REMOTE_ADMIN_REQUEST_COMMAND;

        public string ParticipantId { get; set; }

        public string RequestId { get; set; }

        public string CommandType { get; set; }

        public string Command { get; set; }

        public DateTime SendTime { get; set; }
    }

    /// <summary>
    /// The reply of a participant to a remote administration request.
    /// </summary>
    public class RemoteAdminReplyCommand : IDataTransportType
    {
        public const string TopicName = Constants.RemoteAdmin.REMOTE_ADMIN_REPLY_COMMAND;

        public string ReplyId { get; set; }

        public string RequestId { get; set; }

        public string CommandType { get; set; }

        public string Command { get; set; }

        public DateTime SendTime { get; set; }
    }
}
