using System;
using Omg.Dds.Core.Policy;
using Renlarex.Dds.Subscription;
using Renlarex.Utility;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// This policy controls whether and how data should be stored
    /// for late joiners. This policy is similar to Persistence in RENLAREX
    /// Data Distribution Service 4.5. The most common behavior is VOLATILE,
    /// which means that data is not stored at all.  That is, if a data
    /// reader subscribes to a topic after any data was written on that topic
    /// into the data space, it will not receive the older data.  However, if
    /// the topic durability is TRANSIENT_LOCAL, then the middleware
    /// will keep (i.e. store in memory external to the DataWriter) some
    /// amount of historic data to be provided to late joining DataReader
    /// objects. Similarly, TRANSIENT and PERSISTENT kinds require the
    /// middleware to keep historic data in memory, but unlike TRANSIENT, the
    /// storage and restoration of durable data for PERSISTENT may also happen
    /// over restarts of the DDS service.
    /// <para>
    /// The amount of data stored for late joiners can be controlled by the given
    /// durability kind. The further controls on data storage are application
    /// controlled through the <see cref="DurabilityService"/> QoS policy,
    /// which specifies limits indirectly through a <see cref="HistoryKind"/>,
    /// <see cref="ResourceLimits"/> and a <see cref="DurabilityService.ServiceCleanupDelay"/>.
    /// </para>
    /// </summary>
    [Changeable(ChangeableWhen.UntilEnable)]
    public sealed class Durability : IEquatable<Durability>
    {
        /// <summary>
        /// Passed through to the native writer_depth unchanged; nothing in this class maps it to
        /// another value.
        /// </summary>
        public const int AutoWriterDepth = 0;

        public DurabilityKind Kind { get; }

        public bool DirectCommunication { get; }

        public int WriterDepth { get; }

        public PersistentStorageSettings StorageSettings { get; }

        /// <summary>
        /// Not a fixed value here: it is read from the DataReader QoS default, so it always matches
        /// what that default holds.
        /// </summary>
        public static Durability Default
        {
            get
            {
                return DataReaderQos.Default.Durability;
            }
        }

        internal Durability(DurabilityBuilder data)
        {
            Kind = data.Kind;
            DirectCommunication = data.DirectCommunication;
            WriterDepth = data.WriterDepth;
            // The builder holds the storage settings as a nested builder, so they are built into
            // their own value here.
            StorageSettings = data.StorageSettings.Build();
        }

        internal Durability(
            ref Renlarex.Dds.NativeInterface.Generated.DDS_DurabilityQosPolicy native)
        {
            // The cast assumes the native kind values line up one-to-one with DurabilityKind; an
            // unknown native value passes through unchecked.
            Kind = (DurabilityKind)native.kind;
            DirectCommunication = Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers.FromNative(
                native.direct_communication);
            WriterDepth = native.writer_depth;
            StorageSettings = new PersistentStorageSettings(ref native.storage_settings);
        }

        /// <summary>
        /// The builder starts from this instance's values, so only what the action changes differs.
        /// This instance is never modified. A null action throws when it is invoked.
        /// </summary>
        public Durability With(Action<DurabilityBuilder> build)
        {
            DurabilityBuilder builder = new DurabilityBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(
            ref Renlarex.Dds.NativeInterface.Generated.DDS_DurabilityQosPolicy native)
        {
            native.kind = (Renlarex.Dds.NativeInterface.Generated.DDS_DurabilityQosPolicyKind)Kind;
            native.direct_communication = Renlarex.Dds.NativeInterface.Helpers.GlobalHelpers.ToNative(
                DirectCommunication);
            native.writer_depth = WriterDepth;
            // Writes into the nested native struct in place rather than replacing it.
            StorageSettings .ToNative(ref native.storage_settings);
        }

        /// <summary>
        /// Hashes the same four fields Equals compares. A new field must be added to both, or equal
        /// instances could hash differently.
        /// </summary>
        public override int GetHashCode()
        {
            // Silence warning when using Roslyn compiler
            #pragma warning disable RS1024
            HashCode result = new HashCode();
            #pragma warning restore RS1024
            result.Add(Kind);
            result.Add(DirectCommunication);
            result.Add(WriterDepth);
            result.Add(StorageSettings);
            return result.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as Durability);
        }

        public bool Equals(Durability other)
        {
            if (other == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, other))
            {
                return true;
            }
            // Nested settings are compared by value, so two separately built instances with the
            // same storage values are equal.
            return Kind == other.Kind
                && DirectCommunication == other.DirectCommunication
                && WriterDepth == other.WriterDepth
                && StorageSettings.Equals(other.StorageSettings);
        }
    }
}
