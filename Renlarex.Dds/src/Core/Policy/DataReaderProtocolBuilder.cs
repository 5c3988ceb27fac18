// Missing piece of the vendored DDS library: the mutable builder of the DataReaderProtocol QoS policy.
using System.Collections.Immutable;
using Omg.Dds.Core;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>Mutable copy of a DataReaderProtocol; Build produces a new immutable policy.</summary>
    public sealed class DataReaderProtocolBuilder
    {
        /// <summary>
        /// Takes over every value of the policy and wraps its nested reliable-reader settings in a
        /// new nested builder, which a With callback can then edit.
        /// </summary>
        public DataReaderProtocolBuilder(DataReaderProtocol data)
        {
            VirtualGuid = data.VirtualGuid;
            RtpsObjectId = data.RtpsObjectId;
            ExpectsInlineQos = data.ExpectsInlineQos;
            DisablePositiveAcks = data.DisablePositiveAcks;
            PropagateDisposeOfUnregisteredInstances = data.PropagateDisposeOfUnregisteredInstances;
            PropagateUnregisterOfDisposedInstances = data.PropagateUnregisterOfDisposedInstances;
            RtpsReliableReader = new RtpsReliableReaderProtocolBuilder(data.RtpsReliableReader);
        }

        /// <summary>
        /// Leaves all properties at their defaults, including RtpsReliableReader as null, so Build
        /// fails unless that property is assigned first.
        /// </summary>
        internal DataReaderProtocolBuilder()
        {
        }

        public Guid VirtualGuid { get; set; }

        public uint RtpsObjectId { get; set; }

        public bool ExpectsInlineQos { get; set; }

        public bool DisablePositiveAcks { get; set; }

        public bool PropagateDisposeOfUnregisteredInstances { get; set; }

        public bool PropagateUnregisterOfDisposedInstances { get; set; }

        /// <summary>
        /// Held as a builder so that a callback can change nested settings on the spot; Build on
        /// the outer builder turns it into a policy.
        /// </summary>
        public RtpsReliableReaderProtocolBuilder RtpsReliableReader { get; set; }

        /// <summary>
        /// Each call constructs a new policy from the values held at that moment, and the builder
        /// stays usable afterwards.
        /// </summary>
        public DataReaderProtocol Build() => new DataReaderProtocol(this);
    }
}
