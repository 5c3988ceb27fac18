/*
 * Base for ODF deserializers, where each instance owns one OdfXmlSerializer. The constructor
 * subscribes to the serializer's WarningRaised event, and each warning is forwarded to the logging
 * handler as a line/position message. Derived classes implement the public Deserialize and call
 * the protected generic Deserialize<TBody> to parse the stream. Dispose unsubscribes the handler.
 */
using System;
using System.IO;
using EnsureThat;
using DradeZa.Feed.Extensions.Odf.Interfaces;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.OvrSpecific.OdfSerializer.ClientLib.Serialization;

namespace DradeZa.Feed.Extensions.Odf.Implementation
{
    public abstract class OdfDeserializerBase : IOdfDeserializer
    {
        private readonly OdfXmlSerializer _odfXmlSerializer;
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;
        private bool _isDisposed;

        public abstract IOdfModel Deserialize(Stream odfXmlData);

        public OdfDeserializerBase(ILoggingApplicationHandler loggingApplicationHandler)
        {
            EnsureThat.EnsureThatAnyExtensions
                .IsNotNull(Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)));
            
            _odfXmlSerializer = new OdfXmlSerializer();
            _loggingApplicationHandler = loggingApplicationHandler;
            // Runs during base construction, so an override executes before the derived
            // constructor body; Dispose later passes the same serializer to RemoveWarningEvent, so
            // overrides should detach whatever they attach here.
            AddWarningEvent(_odfXmlSerializer);
        }

        private void OdfXmlSerializerOnWarningRaised(object sender, WarningEventArgs e)
        {
            _loggingApplicationHandler.Warn($"ODF Parse error at [{e.Line}:{e.Position}] {e.Name} ({e.Type})");
        }

        protected virtual void AddWarningEvent(OdfXmlSerializer odfXmlSerializer)
        {
            odfXmlSerializer.WarningRaised += OdfXmlSerializerOnWarningRaised;
        }

        protected virtual void RemoveWarningEvent(OdfXmlSerializer odfXmlSerializer)
        {
            odfXmlSerializer.WarningRaised -= OdfXmlSerializerOnWarningRaised;
        }

        protected TBody Deserialize<TBody>(Stream stream)
        {
            return _odfXmlSerializer.DeserializeFromStream<TBody>(stream);
        }

        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            // This guard makes repeated Dispose calls no-ops, so the handler is removed only once.
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;

            RemoveWarningEvent(_odfXmlSerializer);
        }
    }
}
