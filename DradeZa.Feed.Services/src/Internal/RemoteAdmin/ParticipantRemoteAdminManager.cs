/*
 * Lets a remote administrator control this participant over the meta channel. Requests arrive on
 * the RemoteAdminRequestCommand topic, are decoded into a type looked up by name in the assembly
 * of RemoteAdminCommand, and are answered with an EndpointStatus on the reply topic, carrying the
 * request id. Initialize must run once; it sets the participant id and name used both to filter
 * requests and to fill replies, and it reuses an existing subscriber or publisher when the meta
 * channel handler has one. Requests naming this participant may connect, disconnect, delete topic
 * state or reset the bus. Requests without a participant id are answered only when they ask for
 * status.
 */
using System;
using EnsureThat;
using Newtonsoft.Json;
using DradeZa.Feed.Infrastructure;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.RemoteAdmin;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.Models.RemoteAdmin;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Model;

namespace DradeZa.Feed.Services.Internal.RemoteAdmin
{
    // ReSharper disable once UnusedMember.Global // Created by dependency injection framework
    internal class ParticipantRemoteAdminManager :
        IParticipantRemoteAdminManager
    {
        private readonly IMetaChannelHandler _metaChannelHandler;
        private readonly ITransportChannelManager _transportChannelManager;
        private readonly IInternalDataMessageBusHandler _internalDataMessageBusHandler;
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        private readonly IRemoteAdminNotificationService _remoteAdminNotificationService;

        /// <summary>
        /// Set only in Initialize, and left unset when remote admin is turned off in the settings.
        /// </summary>
        private IRemoteCommandSubscriber<RemoteAdminRequestCommand> _remoteCommandSubscriber;
        private IRemoteCommandPublisher<RemoteAdminReplyCommand> _remoteCommandPublisher;
        /// <summary>
        /// Compared with the participant id of each request, and copied into each reply.
        /// </summary>
        private string _participantId;
        private string _participantName;

        public ParticipantRemoteAdminManager(
            IMetaChannelHandler metaChannelHandler, 
            ITransportChannelManager transportChannelManager, 
            IInternalDataMessageBusHandler internalDataMessageBusHandler,
            ILoggingApplicationHandler loggingApplicationHandler, 
            IRemoteAdminNotificationService remoteAdminNotificationService)
        {
            Ensure.That(metaChannelHandler, nameof(metaChannelHandler)).IsNotNull();
            Ensure.That(transportChannelManager, nameof(transportChannelManager)).IsNotNull();
            Ensure.That(internalDataMessageBusHandler, nameof(internalDataMessageBusHandler)).IsNotNull();
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)).IsNotNull();
            Ensure.That(remoteAdminNotificationService, nameof(remoteAdminNotificationService)).IsNotNull();

            _metaChannelHandler = metaChannelHandler;
            _transportChannelManager = transportChannelManager;
            _internalDataMessageBusHandler = internalDataMessageBusHandler;
            _loggingApplicationHandler = loggingApplicationHandler;
            _remoteAdminNotificationService = remoteAdminNotificationService;
        }

        public bool Initialized { get; private set; }

        public void Initialize(
            string participantId,
            string participantName, 
            RemoteAdminSettings settings)
        {
            // A second call throws, so the subscription and the participant identity are set only
            // once.
            Ensure.That(Initialized, nameof(Initialized)).IsFalse();
            
            _participantId = participantId;
            _participantName = participantName;

            // NOTE: Enabled is interpreted using 'true' value only when the setting is available.
            // If it's not configured or the configuration, it's ignored and the feature is enabled by default.
            if (settings == null || settings.Enabled)
            {
                // Only creates a remote command subscriber when doesn't exist yet
                if (!_metaChannelHandler.RemoteCommandSubscriberExist(out _remoteCommandSubscriber))
                {
                    // Without settings, multicast group 1 is used, and incoming requests are
                    // handled by RemoteAdminCommand.
                    _remoteCommandSubscriber = _metaChannelHandler.CreateRemoteCommandSubscriber(
                        new RemoteCommandSubscriberConfig<RemoteAdminRequestCommand>
                        {
                            TopicName = RemoteAdminRequestCommand.TopicName,
                            CommandReceived = RemoteAdminCommand,
                            MulticastGroup = settings?.MulticastGroup ?? 1
                        });
                }

                // Only creates a remote command publisher when doesn't exist yet
                if (!_metaChannelHandler.RemoteCommandPublisherExist(out _remoteCommandPublisher))
                {
                    // Replies use the same multicast group as requests, and their lifespan
                    // defaults to 5000 ms without settings.
                    _remoteCommandPublisher = _metaChannelHandler.CreateRemoteCommandPublisher<RemoteAdminReplyCommand>(
                        new RemoteCommandPublisherConfig
                        {
                            MulticastGroup = settings?.MulticastGroup ?? 1,
                            TopicName = RemoteAdminReplyCommand.TopicName,
                            LifespanMilliseconds = settings?.TimeToLive ?? 5000,
                        });
                }
            }

            // Set even when the feature is off, so Initialize cannot be retried with other
            // settings.
            Initialized = true;
        }

        /// <summary>
        /// Fills the participant's id, name and current connection state into the status, keeping
        /// any flags the caller set (Deleted, Reset, Error), and publishes it as the reply to
        /// requestId.
        /// </summary>
        private void ReportCurrentStatus(string requestId, EndpointStatus statusCommand = null)
        {
            statusCommand = statusCommand ?? new EndpointStatus();

            statusCommand.ParticipantId = _participantId;
            statusCommand.ParticipantName = _participantName;
            // Only the Connected state counts as connected; every other state is reported as
            // false.
            statusCommand.Connected = _internalDataMessageBusHandler.ConnectionStatus == ConnectionStatus.Connected;

            // The full type name lets the receiver resolve the status type by name, the same way
            // requests are decoded here. Each reply gets a new id and a UTC send time.
            _remoteCommandPublisher.Publish(new RemoteAdminReplyCommand
            {
                CommandType = typeof(EndpointStatus).FullName,
                Command = JsonConvert.SerializeObject(statusCommand),
                ReplyId = Guid.NewGuid().ToString(),
                RequestId = requestId,
                SendTime = DateTime.UtcNow
            });
        }

        /// <summary>
        /// The connection change comes before the notification and the status, so the reply shows
        /// the state after the call.
        /// </summary>
        private void ProcessConnectCommand(string requestId, ConnectDisconnect connectDisconnectCommand)
        {
            if (connectDisconnectCommand.Connect)
            {
                _internalDataMessageBusHandler.Connect();
            }
            else
            {
                _internalDataMessageBusHandler.Disconnect();
            }

            _remoteAdminNotificationService.RaiseNotification(connectDisconnectCommand);            
            ReportCurrentStatus(requestId);
        }

        private void ProcessDeleteCommand(string requestId, DeleteData deleteDataCommand)
        {
            // Force is passed through unchanged. An exception here is caught in RemoteAdminCommand
            // and answered with an error status instead of Deleted.
            _transportChannelManager.DeleteStateInfo(deleteDataCommand.TopicName, deleteDataCommand.Force);
            
            _remoteAdminNotificationService.RaiseNotification(deleteDataCommand);            
            ReportCurrentStatus(requestId, new EndpointStatus
            {
                Deleted = true
            });
        }

        private void ProcessResetCommand(string requestId, ResetEndpoint resetEndpointCommand)
        {
            // The bus is set up again before the transport channels, and both happen before the
            // notification and the reply.
            _internalDataMessageBusHandler.ReinitBus();

            _transportChannelManager.ReInitialize();

            _remoteAdminNotificationService.RaiseNotification(resetEndpointCommand);            
            ReportCurrentStatus(requestId, new EndpointStatus
            {
                Reset = true
            });
        }

        private void RemoteAdminCommand(object sender, CommandReceivedEventArgs<RemoteAdminRequestCommand> command)
        {
            var participantId = command.CommandParameter.ParticipantId;
            var requestId = command.CommandParameter.RequestId;
            // True only for requests addressed to exactly this participant; only these can change
            // the endpoint.
            var processCommand = participantId == _participantId;

            // Example: a request with no participant id holding a DeleteData command is decoded
            // but matches only the RequestStatus case below, so nothing is deleted and no reply is
            // sent.
            if (string.IsNullOrEmpty(participantId) || processCommand)
            {
                try
                {
                    // The type name must exist in the assembly of RemoteAdminCommand; a command
                    // matching none of the cases below gets no reply.
                    var remoteAdminCommandType = typeof(RemoteAdminCommand).Assembly.GetType(command.CommandParameter.CommandType);

                    var remoteAdminCommand = JsonConvert.DeserializeObject(command.CommandParameter.Command, remoteAdminCommandType);

                    if (processCommand)
                    {
                        if (remoteAdminCommand is ConnectDisconnect connectDisconnectCommand)
                        {
                            // Returns at once so a connect request produces exactly one reply.
                            ProcessConnectCommand(requestId, connectDisconnectCommand);
                            return;
                        }
                    }

                    if (processCommand)
                    {
                        if (remoteAdminCommand is DeleteData deleteDataCommand)
                        {
                            // Does not return, but none of the later checks match a DeleteData
                            // command, so one reply is sent.
                            ProcessDeleteCommand(requestId, deleteDataCommand);
                        }
                    }

                    if (processCommand)
                    {
                        if (remoteAdminCommand is ResetEndpoint resetEndpointCommand)
                        {
                            // A reset runs only while the bus is disconnected: an administrator
                            // first sends ConnectDisconnect with Connect false, then
                            // ResetEndpoint. In any other state, nothing is reset and an error
                            // status is returned.
                            if (_internalDataMessageBusHandler.ConnectionStatus != ConnectionStatus.Disconnected)
                            {
                                ReportCurrentStatus(requestId, new EndpointStatus
                                {
                                    Error = true,
                                    ErrorMessage = 
                                        $"To perform this action the endpoint {_participantId}:{_participantName} need to disconnect first."
                                });

                                return;
                            }
                            
                            ProcessResetCommand(requestId, resetEndpointCommand);
                        }
                    }

                    // NOTE: No specific command processing required just to respond the current status
                    if (remoteAdminCommand is RequestStatus)
                    {
                        // Answers status both to requests for this participant and to requests
                        // without a participant id.
                        ReportCurrentStatus(requestId);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure in decoding or running a command is logged and answered with an
                    // error status carrying the exception message, so the requester still gets a
                    // reply.
                    _loggingApplicationHandler.Error(ex, "Error while processing a remote admin command.");
                    ReportCurrentStatus(requestId, new EndpointStatus
                    {
                        Error = true,
                        ErrorMessage = ex.Message
                    });
                }
            }
        }
    }
}
