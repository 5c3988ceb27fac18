/*
 * Holds three instance-removal kinds, for alive, disposed and no-writer instances, as an immutable
 * value that converts to and from the matching native struct. The class has no public constructor:
 * instances come from a builder, for example via With, or from native data. Equality and hashing
 * cover all three kinds.
 */
using System;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.Subscription;
using Renlarex.Utility;

namespace Renlarex.Dds.Core.Policy
{
    public sealed class
    InstanceReplacementSettings
    : IEquatable<InstanceReplacementSettings>
    {
        /// <summary>
        /// Copies the three enum values out of the builder, so later changes to that builder do not
        /// reach this instance.
        /// </summary>
        internal InstanceReplacementSettings(
            InstanceReplacementSettingsBuilder data)
        {
            AliveInstanceRemoval = data.AliveInstanceRemoval;
            DisposedInstanceRemoval = data.DisposedInstanceRemoval;
            NoWritersInstanceRemoval = data.NoWritersInstanceRemoval;
        }

        internal
        InstanceReplacementSettings(
            ref DDS_DataReaderResourceLimitsInstanceReplacementSettings native)
        {
            // Each native field is cast by numeric value into InstanceRemovalKind, so the two
            // enums must line up member by member. ToNative casts back the same way, which keeps
            // each value through a round trip.
            AliveInstanceRemoval =
                (InstanceRemovalKind)native.alive_instance_removal;
            DisposedInstanceRemoval =
                (InstanceRemovalKind)native.disposed_instance_removal;
            NoWritersInstanceRemoval =
                (InstanceRemovalKind)native.no_writers_instance_removal;
        }

        public InstanceRemovalKind AliveInstanceRemoval { get; }
        public InstanceRemovalKind DisposedInstanceRemoval { get; }
        public InstanceRemovalKind NoWritersInstanceRemoval { get; }

        /// <summary>
        /// Returns a new instance from a builder seeded with this one. This instance is never
        /// changed.
        /// </summary>
        public InstanceReplacementSettings With(
            Action<InstanceReplacementSettingsBuilder> build)
        {
            var builder = new InstanceReplacementSettingsBuilder(this);
            build(builder);
            return builder.Build();
        }

        internal void ToNative(
            ref DDS_DataReaderResourceLimitsInstanceReplacementSettings
            native)
        {
            native.alive_instance_removal =
                (DDS_DataReaderInstanceRemovalKind)AliveInstanceRemoval;
            native.disposed_instance_removal =
                (DDS_DataReaderInstanceRemovalKind)DisposedInstanceRemoval;
            native.no_writers_instance_removal =
                (DDS_DataReaderInstanceRemovalKind)NoWritersInstanceRemoval;
        }

        /// <summary>
        /// Read through DataReaderQos.Default on each access rather than cached, so it follows
        /// whatever that default reports.
        /// </summary>
        public static InstanceReplacementSettings Default =>
            DataReaderQos.Default.ReaderResourceLimits.InstanceReplacement;

        public override int GetHashCode()
        {
            var hc = default(HashCode);
            hc.Add(AliveInstanceRemoval);
            hc.Add(DisposedInstanceRemoval);
            hc.Add(NoWritersInstanceRemoval);
            return hc.ToHashCode();
        }

        public override bool Equals(object other)
        {
            return Equals(other as InstanceReplacementSettings);
        }

        public bool Equals(InstanceReplacementSettings other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return AliveInstanceRemoval == other.AliveInstanceRemoval
                    && DisposedInstanceRemoval
                        == other.DisposedInstanceRemoval
                    && NoWritersInstanceRemoval
                        == other.NoWritersInstanceRemoval;
        }
    }
}
