/*
 * Logs each written sample as JSON to a spy logging handler. The constructor creates a handler
 * named MessagePublisherSpy and registers it with the logging manager when that manager is a
 * concrete LoggingManager. It also sets up a contract resolver that leaves out the StdkSampleInfo
 * and StdkInstanceHandle properties. Write wraps the sample, its runtime type and assembly names,
 * and the transport details in a StdkLogHeader, then serializes the header with those settings and
 * passes the string to the handler inside a trace. Dispose releases the handler once.
 */
using System;
using EnsureThat;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Calvilia.Base.Logging.Handler;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Base.Logging.Manager;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using Type = System.Type;

namespace DradeZa.Feed.Infrastructure.Models.Logging
{
    public class StdkLoggingStore : IStore
    {

        #region Fields

        private ILoggingTraceHandler _loggingTraceHandler;
        private bool _isDisposed;

        private readonly LoggingSpyHandler _spyMessageLoggingHandler;

        private JsonSerializerSettings _serializerSettings;
        #endregion

        #region Constructors

        public StdkLoggingStore(ILoggingTraceHandler loggingTraceHandler, ILoggingManager loggingManager)
        {
            // Only the trace handler is checked; a null loggingManager still yields a spy handler,
            // which is simply left unregistered.
            Ensure.That(loggingTraceHandler, "loggingTraceHandler").IsNotNull();
            _loggingTraceHandler = loggingTraceHandler;

            _spyMessageLoggingHandler = CreateSpyMessageLoggingHandler(loggingManager);

            var contractResolver = new PropertyRenameAndIgnoreSerializerContractResolver();

            contractResolver.IgnoreProperty("StdkSampleInfo");
            contractResolver.IgnoreProperty("StdkInstanceHandle");

            // These are generic .NET settings -> no dependency to OMG-DDS.
            _serializerSettings = new JsonSerializerSettings
            {
                ContractResolver = contractResolver,
            };
        }

        #endregion

        #region Public methods

        public string Name { get; set; }
        public bool Activated { get; set; }

        public void Write(int domainId, string topic, string qoS, int stratum, string participantName, bool deleted,
            IDataTransportType data)
        {
            // The trace covers building, serializing and submitting the header; there is no
            // finally, so Stop runs only if none of these throws.
            var trace = _loggingTraceHandler.Start("StdkLoggingStore -> \"WriteDeleteMessageToLogging<T>(T message)\"");

            // Uses the runtime type, so the header records the concrete class and its assembly
            // rather than IDataTransportType.
            var type = data.GetType();

            var logHeader = new StdkLogHeader
            {
                Topic = topic,
                DataType = type.FullName,
                AssemblyName = type.Assembly.FullName,
                DomainId = domainId,
                QoS = qoS,
                Stratum = stratum,
                ParticipantName = participantName,
                LogPacket = StdkLogPacket.GetLogPacket(data, deleted)
            };

            _spyMessageLoggingHandler.InputMessage(JsonConvert.SerializeObject(logHeader, _serializerSettings));

            _loggingTraceHandler.Stop(trace);
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag is set before any resources are released, so repeated Dispose calls do
            // nothing and the release steps run at most once.
            if (_isDisposed)
            {
                return;
            }
            _isDisposed = true;

            if (disposing)
            {
                // After disposal Write cannot be used, because the trace handler and the
                // serializer settings are null.
                _loggingTraceHandler = null;
                _spyMessageLoggingHandler?.Dispose();
                _serializerSettings = null;
            }
        }

        private LoggingSpyHandler CreateSpyMessageLoggingHandler(ILoggingManager loggingManager)
        {
            var loggingSpyHandler = new LoggingSpyHandler("MessagePublisherSpy");

            // Only a concrete LoggingManager exposes OtherLoggingSpyHandlers; for any other
            // ILoggingManager the new handler is returned unregistered.
            var concreteLoggingManager = loggingManager as LoggingManager;

            if (concreteLoggingManager == null)
            {
                return loggingSpyHandler;
            }

            // If a handler with the same name is already registered, for example by an earlier
            // store, this store keeps its own new instance, which stays unregistered.
            if (!concreteLoggingManager.OtherLoggingSpyHandlers.Value.ContainsKey(loggingSpyHandler.Name))
            {
                concreteLoggingManager.OtherLoggingSpyHandlers.Value.Add(loggingSpyHandler);
            }

            return loggingSpyHandler;
        }
        #endregion

    }
}
