// Missing piece of the vendored DDS library: the mutable builder of TransportMulticastSettings.
using System.Collections.Immutable;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>Mutable copy of a TransportMulticastSettings; Build produces a new immutable value.</summary>
    public sealed class TransportMulticastSettingsBuilder
    {
        public TransportMulticastSettingsBuilder(TransportMulticastSettings data)
        {
            Transports = data.Transports.ToBuilder();
            ReceiveAddress = data.ReceiveAddress;
            ReceivePort = data.ReceivePort;
        }

        internal TransportMulticastSettingsBuilder()
            : this(TransportMulticastSettings.Default)
        {
        }

        public ImmutableList<string>.Builder Transports { get; }

        public string ReceiveAddress { get; set; }

        public int ReceivePort { get; set; }

        public TransportMulticastSettings Build() => new TransportMulticastSettings(this);
    }
}
