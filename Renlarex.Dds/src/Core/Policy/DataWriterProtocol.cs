// Missing piece of the vendored DDS library: the DataWriterProtocol QoS policy, an immutable value
// read from and written to the native DDS_DataWriterProtocolQosPolicy.
using System;
using System.Collections.Immutable;
using Omg.Dds.Core;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Wire-protocol settings of a DataWriter.
    /// </summary>
    [Changeable(ChangeableWhen.UntilEnable)]
    public sealed class DataWriterProtocol : IEquatable<DataWriterProtocol>
    {
        /// <summary>
        /// Reads each builder value once. The builder holds RtpsReliableWriter in a form with its
        /// own Build, which is called here so the policy stores the RtpsReliableWriterProtocol it
        /// returns. A null builder or a null nested value throws NullReferenceException.
        /// </summary>
        internal DataWriterProtocol(DataWriterProtocolBuilder data)
        {
            VirtualGuid = data.VirtualGuid;
            RtpsObjectId = data.RtpsObjectId;
            PushOnWrite = data.PushOnWrite;
            DisablePositiveAcks = data.DisablePositiveAcks;
            DisableInlineKeyhash = data.DisableInlineKeyhash;
            SerializeKeyWithDispose = data.SerializeKeyWithDispose;
            PropagateAppAckWithNoResponse = data.PropagateAppAckWithNoResponse;
            RtpsReliableWriter = data.RtpsReliableWriter.Build();
            InitialVirtualSequenceNumber = data.InitialVirtualSequenceNumber;
        }

        /// <summary>
        /// Taking the native struct by ref avoids copying it. Only the nine fields listed are read:
        /// booleans go through FromNative, the GUID through the Guid constructor, and the nested
        /// reliable-writer struct through the RtpsReliableWriterProtocol constructor.
        /// </summary>
        internal DataWriterProtocol(ref DDS_DataWriterProtocolQosPolicy native)
        {
            VirtualGuid = new Guid(in native.virtual_guid);
            RtpsObjectId = native.rtps_object_id;
            PushOnWrite = native.push_on_write.FromNative();
            DisablePositiveAcks = native.disable_positive_acks.FromNative();
            DisableInlineKeyhash = native.disable_inline_keyhash.FromNative();
            SerializeKeyWithDispose = native.serialize_key_with_dispose.FromNative();
            PropagateAppAckWithNoResponse = native.propagate_app_ack_with_no_response.FromNative();
            RtpsReliableWriter = new RtpsReliableWriterProtocol(ref native.rtps_reliable_writer);
            // The native sequence number becomes a single long through FromNative. ToNative goes
            // back through GlobalHelpers.ToNative, so the two helpers must stay inverse for a
            // native struct to round-trip.
            InitialVirtualSequenceNumber = native.initial_virtual_sequence_number.FromNative();
        }

        public Guid VirtualGuid { get; }

        public uint RtpsObjectId { get; }

        public bool PushOnWrite { get; }

        public bool DisablePositiveAcks { get; }

        public bool DisableInlineKeyhash { get; }

        public bool SerializeKeyWithDispose { get; }

        public bool PropagateAppAckWithNoResponse { get; }

        public RtpsReliableWriterProtocol RtpsReliableWriter { get; }

        public long InitialVirtualSequenceNumber { get; }

        /// <summary>Evaluated on each access, taken from Publication.DataWriterQos.Default.Protocol.</summary>
        public static DataWriterProtocol Default => Publication.DataWriterQos.Default.Protocol;

        /// <summary>Returns a new policy; this instance is left unchanged.</summary>
        public DataWriterProtocol With(Action<DataWriterProtocolBuilder> build)
        {
            // Starts from a builder holding this policy's values, so the callback only sets what
            // changes. A null build throws at the call, and an exception from the callback
            // propagates with no new policy produced.
            var builder = new DataWriterProtocolBuilder(this);
            build(builder);
            return builder.Build();
        }

        /// <summary>Writes every property; native fields without a property keep their value.</summary>
        internal void ToNative(ref DDS_DataWriterProtocolQosPolicy native)
        {
            // The GUID is written through an out parameter, so the native field is assigned as a
            // whole. The nested reliable-writer struct is passed by ref and filled in place.
            VirtualGuid.ToNative(out native.virtual_guid);
            native.rtps_object_id = RtpsObjectId;
            native.push_on_write = PushOnWrite.ToNative();
            native.disable_positive_acks = DisablePositiveAcks.ToNative();
            native.disable_inline_keyhash = DisableInlineKeyhash.ToNative();
            native.serialize_key_with_dispose = SerializeKeyWithDispose.ToNative();
            native.propagate_app_ack_with_no_response = PropagateAppAckWithNoResponse.ToNative();
            RtpsReliableWriter.ToNative(ref native.rtps_reliable_writer);
            GlobalHelpers.ToNative(out native.initial_virtual_sequence_number, InitialVirtualSequenceNumber);
        }

        /// <summary>
        /// Hashes the same nine properties that Equals compares, so equal policies always hash
        /// equal. HashCode is seeded per process, so the value must not be stored or sent
        /// elsewhere.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = default(HashCode);
            hash.Add(VirtualGuid);
            hash.Add(RtpsObjectId);
            hash.Add(PushOnWrite);
            hash.Add(DisablePositiveAcks);
            hash.Add(DisableInlineKeyhash);
            hash.Add(SerializeKeyWithDispose);
            hash.Add(PropagateAppAckWithNoResponse);
            hash.Add(RtpsReliableWriter);
            hash.Add(InitialVirtualSequenceNumber);
            return hash.ToHashCode();
        }

        /// <summary>
        /// Any argument that is not a DataWriterProtocol becomes null through as and therefore
        /// compares unequal, just like null.
        /// </summary>
        public override bool Equals(object other) => Equals(other as DataWriterProtocol);

        public bool Equals(DataWriterProtocol other)
        {
            // The null check comes first so a null argument returns false before any property is
            // touched. The reference shortcut then skips the field comparison when both are the
            // same instance.
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Properties are compared in declaration order, and && stops at the first difference.
            // RtpsReliableWriter is compared through its own Equals, so its rules decide this
            // part.
            return VirtualGuid.Equals(other.VirtualGuid)
                && RtpsObjectId.Equals(other.RtpsObjectId)
                && PushOnWrite.Equals(other.PushOnWrite)
                && DisablePositiveAcks.Equals(other.DisablePositiveAcks)
                && DisableInlineKeyhash.Equals(other.DisableInlineKeyhash)
                && SerializeKeyWithDispose.Equals(other.SerializeKeyWithDispose)
                && PropagateAppAckWithNoResponse.Equals(other.PropagateAppAckWithNoResponse)
                && RtpsReliableWriter.Equals(other.RtpsReliableWriter)
                && InitialVirtualSequenceNumber.Equals(other.InitialVirtualSequenceNumber);
        }
    }
}
