// Missing piece of the vendored DDS library: the DataReaderProtocol QoS policy, an immutable value
// read from and written to the native DDS_DataReaderProtocolQosPolicy.
using System;
using System.Collections.Immutable;
using Omg.Dds.Core;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Wire-protocol settings of a DataReader.
    /// </summary>
    [Changeable(ChangeableWhen.UntilEnable)]
    public sealed class DataReaderProtocol : IEquatable<DataReaderProtocol>
    {
        /// <summary>
        /// Copies the six plain values from the builder and builds the nested reliable-reader
        /// settings from the nested builder, so the builder's RtpsReliableReader must not be null
        /// when Build is called.
        /// </summary>
        internal DataReaderProtocol(DataReaderProtocolBuilder data)
        {
            VirtualGuid = data.VirtualGuid;
            RtpsObjectId = data.RtpsObjectId;
            ExpectsInlineQos = data.ExpectsInlineQos;
            DisablePositiveAcks = data.DisablePositiveAcks;
            PropagateDisposeOfUnregisteredInstances = data.PropagateDisposeOfUnregisteredInstances;
            PropagateUnregisterOfDisposedInstances = data.PropagateUnregisterOfDisposedInstances;
            RtpsReliableReader = data.RtpsReliableReader.Build();
        }

        /// <summary>
        /// Takes the native struct by ref, so it is not copied; each property comes from the native
        /// field with the same name in snake case, e.g. RtpsObjectId from rtps_object_id.
        /// </summary>
        internal DataReaderProtocol(ref DDS_DataReaderProtocolQosPolicy native)
        {
            VirtualGuid = new Guid(in native.virtual_guid);
            RtpsObjectId = native.rtps_object_id;
            // Native booleans become bool through FromNative here and go back through ToNative in
            // the ToNative method.
            ExpectsInlineQos = native.expects_inline_qos.FromNative();
            DisablePositiveAcks = native.disable_positive_acks.FromNative();
            PropagateDisposeOfUnregisteredInstances = native.propagate_dispose_of_unregistered_instances.FromNative();
            PropagateUnregisterOfDisposedInstances = native.propagate_unregister_of_disposed_instances.FromNative();
            // The nested settings read their own embedded struct, again by ref.
            RtpsReliableReader = new RtpsReliableReaderProtocol(ref native.rtps_reliable_reader);
        }

        /// <summary>
        /// No property is reassigned after construction; changed settings come out as a new
        /// instance through With.
        /// </summary>
        public Guid VirtualGuid { get; }

        public uint RtpsObjectId { get; }

        public bool ExpectsInlineQos { get; }

        public bool DisablePositiveAcks { get; }

        public bool PropagateDisposeOfUnregisteredInstances { get; }

        public bool PropagateUnregisterOfDisposedInstances { get; }

        public RtpsReliableReaderProtocol RtpsReliableReader { get; }

        /// <summary>Evaluated on each access, taken from Subscription.DataReaderQos.Default.Protocol.</summary>
        public static DataReaderProtocol Default => Subscription.DataReaderQos.Default.Protocol;

        /// <summary>Returns a new policy; this instance is left unchanged.</summary>
        public DataReaderProtocol With(Action<DataReaderProtocolBuilder> build)
        {
            // The builder starts with every current value, so the callback sets only what should
            // differ; e.g. With(b => b.DisablePositiveAcks = true) keeps the other five plain
            // values and passes the nested settings through their builder.
            var builder = new DataReaderProtocolBuilder(this);
            build(builder);
            return builder.Build();
        }

        /// <summary>Writes every property; native fields without a property keep their value.</summary>
        internal void ToNative(ref DDS_DataReaderProtocolQosPolicy native)
        {
            // Changes the caller's struct in place through ref; the nested settings write into
            // their embedded struct the same way.
            VirtualGuid.ToNative(out native.virtual_guid);
            native.rtps_object_id = RtpsObjectId;
            native.expects_inline_qos = ExpectsInlineQos.ToNative();
            native.disable_positive_acks = DisablePositiveAcks.ToNative();
            native.propagate_dispose_of_unregistered_instances = PropagateDisposeOfUnregisteredInstances.ToNative();
            native.propagate_unregister_of_disposed_instances = PropagateUnregisterOfDisposedInstances.ToNative();
            RtpsReliableReader.ToNative(ref native.rtps_reliable_reader);
        }

        /// <summary>
        /// Hashes the same seven values that Equals compares, so equal policies hash alike; the
        /// nested settings contribute through their own GetHashCode.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = default(HashCode);
            hash.Add(VirtualGuid);
            hash.Add(RtpsObjectId);
            hash.Add(ExpectsInlineQos);
            hash.Add(DisablePositiveAcks);
            hash.Add(PropagateDisposeOfUnregisteredInstances);
            hash.Add(PropagateUnregisterOfDisposedInstances);
            hash.Add(RtpsReliableReader);
            return hash.ToHashCode();
        }

        /// <summary>
        /// The as cast turns null and every other type into null, and the typed overload answers
        /// that with false.
        /// </summary>
        public override bool Equals(object other) => Equals(other as DataReaderProtocol);

        public bool Equals(DataReaderProtocol other)
        {
            // The class declares no == operator, so this checks the reference against null.
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Value equality: separate instances holding the same seven values are equal, and the
            // nested settings are compared with their own Equals.
            return VirtualGuid.Equals(other.VirtualGuid)
                && RtpsObjectId.Equals(other.RtpsObjectId)
                && ExpectsInlineQos.Equals(other.ExpectsInlineQos)
                && DisablePositiveAcks.Equals(other.DisablePositiveAcks)
                && PropagateDisposeOfUnregisteredInstances.Equals(other.PropagateDisposeOfUnregisteredInstances)
                && PropagateUnregisterOfDisposedInstances.Equals(other.PropagateUnregisterOfDisposedInstances)
                && RtpsReliableReader.Equals(other.RtpsReliableReader);
        }
    }
}
