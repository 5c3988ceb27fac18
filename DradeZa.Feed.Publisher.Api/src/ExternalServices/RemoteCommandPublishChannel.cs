/*
 * Wraps one configured bus publisher. Typed payloads are serialized to JSON inside a RemoteCommand
 * and sent, and commands already stored in a package can be sent again. Both paths first check the
 * payload type against the channel configuration. If the type is not listed, they log a warning
 * and return an ErrorResult. Any exception from building or publishing is logged and returned as
 * an ErrorResult instead of being thrown. Only the Publish path passes the command through the
 * optional injector service; Replay sends the stored command unchanged.
 */
using System;
using EnsureThat;
using Newtonsoft.Json;
using DradeZa.Feed.Infrastructure;
using DradeZa.Feed.Infrastructure.Exceptions;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Infrastructure.ResultTypes;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Publisher.Api.ExternalServices
{
    internal class RemoteCommandPublishChannel : IRemoteCommandPublishChannel
    {
        private readonly IRemoteCommandChannelConfiguration _configuration;
        private readonly IRemoteCommandPublisher<RemoteCommand> _publisher;
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        private readonly IInjectorService _injectorService;

        /// <summary>
        /// injectorService is not checked and may be null; Publish then sends the command exactly
        /// as built.
        /// </summary>
        public RemoteCommandPublishChannel(ILoggingApplicationHandler loggingApplicationHandler, IRemoteCommandPublisher<RemoteCommand> publisher, IRemoteCommandChannelConfiguration configuration, IInjectorService injectorService)
        {
            Ensure.That(loggingApplicationHandler, "loggingApplicationHandler").IsNotNull();
            Ensure.That(publisher, "publisher").IsNotNull();
            Ensure.That(configuration, "configuration").IsNotNull();

            _loggingApplicationHandler = loggingApplicationHandler;
            _publisher = publisher;
            _configuration = configuration;
            _injectorService = injectorService;
        }

        public IResult<TPayload> Publish<TPayload>(TPayload payload) where TPayload : IPayload, new()
        {
            // check if payload type can be sent/replayed
            if (_configuration.PayloadTypes.None(p=> p == typeof(TPayload)))
            {
                // The allow check compares exact Type objects, so a subtype of a listed payload
                // type is rejected. The rejected payload travels back inside the result.
                var error = "Payload type " + typeof(TPayload).FullName + " is not allowed.";
                _loggingApplicationHandler.Warn(error);
                return new ErrorResult<TPayload>(payload, error);
            }

            try
            {
                // SendTime is stamped in UTC when the command is built. PayloadType holds the full
                // type name, which Replay later checks against PayloadTypeFullNames.
                var remoteCommand = new RemoteCommand()
                    .Let(_ =>
                    {
                        _.Payload = JsonConvert.SerializeObject(payload);
                        _.PayloadType = typeof(TPayload).FullName;
                        _.SendTime = DateTime.Now.ToUniversalTime();
                    });

                // When there is no injector service, or Inject returns null, the command built
                // above is sent unchanged.
                var remoteCommandToSend = _injectorService?.Inject(remoteCommand) ?? remoteCommand;

                _publisher.Publish(remoteCommandToSend);
                return new SuccessResult<TPayload>(payload);
            }
            catch (Exception ex)
            {
                _loggingApplicationHandler.Error(ex);
                // Unlike the rejection path, this error result carries only the exception message,
                // not the payload.
                return new ErrorResult<TPayload>(ex.Message);
            }
        }

        /// <summary>
        /// The stored type passes when any configured full name starts with it. For example, a
        /// stored "A.B" is accepted against a configured "A.B.C", as well as against "A.B" itself.
        /// </summary>
        internal IResult Replay(RemoteCommandPackage remoteCommandPackage)
        {
            // check if payload type can be sent/replayed
            if (_configuration.PayloadTypeFullNames.None(p => p.StartsWith(remoteCommandPackage.RemoteCommand.PayloadType)))
            {
                var error = "Payload type " + remoteCommandPackage.RemoteCommand.PayloadType + " is not allowed.";
                _loggingApplicationHandler.Warn(error);
                return new ErrorResult(error);
            }

            try
            {
                // The stored command is published as is, with no injector pass and with its
                // original SendTime.
                _publisher.Publish(remoteCommandPackage.RemoteCommand);
                return new SuccessResult();
            }
            catch (Exception ex)
            {
                _loggingApplicationHandler.Error(ex);
                return new ErrorResult(ex.Message);
            }
        }

        /// <summary>
        /// Taken from the configuration, so it matches the key the handler registers this channel
        /// under.
        /// </summary>
        public string ChannelName => _configuration.ChannelName;
    }
}
