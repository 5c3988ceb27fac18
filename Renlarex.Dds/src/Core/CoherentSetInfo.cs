/*
 * Wraps the native coherent-set description in an immutable managed object with value equality.
 * The internal constructor is the only way in: it reads each field of the native struct once, so
 * later changes to that struct do not reach the instance. Equals and GetHashCode both use the same
 * four properties, which lets instances serve as dictionary keys or set members.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using System;
using Generated = Renlarex.Dds.NativeInterface.Generated;
using Helpers = Renlarex.Dds.NativeInterface.Helpers;

namespace Renlarex.Dds.Core
{
    /// <summary>
    /// Information regarding a coherent set.
    /// </summary>
    public sealed class CoherentSetInfo : IEquatable<CoherentSetInfo>
    {
        /// <summary>
        /// Group GUID of the coherent set.
        /// </summary>
        public Guid GroupGuid { get; }

        /// <summary>
        /// Coherent set sequence number.
        /// </summary>
        public long CoherentSetSequenceNumber { get; }

        /// <summary>
        /// Group coherent set sequence number.
        /// </summary>
        public long GroupCoherentSetSequenceNumber { get; }

        /// <summary>
        /// Indicates whether the set is incomplete.
        /// </summary>
        public bool IncompleteCoherentSet { get; }

        internal
        CoherentSetInfo(ref Generated::DDS_CoherentSetInfo_t native)
        {
            // The group GUID is built from the native field passed by `in` reference, so the
            // native struct is read but not copied for this step.
            this.GroupGuid = new Guid(in native.group_guid);
            this.CoherentSetSequenceNumber = Helpers::GlobalHelpers.FromNative(native.coherent_set_sequence_number);
            this.GroupCoherentSetSequenceNumber = Helpers::GlobalHelpers.FromNative(native.group_coherent_set_sequence_number);
            this.IncompleteCoherentSet = Helpers::GlobalHelpers.FromNative(native.incomplete_coherent_set);
        }

        /// <summary>
        /// Hashes exactly the four fields that Equals compares, so any two equal instances produce
        /// the same hash.
        /// </summary>
        public override int GetHashCode()
        {
            HashCode hash = new HashCode();
            hash.Add(this.GroupGuid);
            hash.Add(this.CoherentSetSequenceNumber);
            hash.Add(this.GroupCoherentSetSequenceNumber);
            hash.Add(this.IncompleteCoherentSet);
            return hash.ToHashCode();
        }

        /// <summary>
        /// The `as` cast yields null for any object that is not a CoherentSetInfo, and the typed
        /// overload then returns false.
        /// </summary>
        public override bool Equals(object other)
        {
            return this.Equals(other as CoherentSetInfo);
        }

        public bool Equals(CoherentSetInfo other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Compares field by field, so two instances built from separate native structs with
            // identical values are equal.
            return this.GroupGuid.Equals(other.GroupGuid)
                && this.CoherentSetSequenceNumber.Equals(other.CoherentSetSequenceNumber)
                && this.GroupCoherentSetSequenceNumber.Equals(other.GroupCoherentSetSequenceNumber)
                && this.IncompleteCoherentSet == other.IncompleteCoherentSet;
        }
    }
}
