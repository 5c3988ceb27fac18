using System;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;

namespace Renlarex.Types.Dynamic
{
    /// <summary>
    /// Information for DynamicData instances
    /// </summary>
    public struct DynamicDataInfo : IEquatable<DynamicDataInfo>
    {
        /// <summary>
        /// Number of fields in the DynamicData instance
        /// </summary>
        /// <remarks>
        /// For DynamicData instances with primitive types <see cref="MemberCount"/> will be 1. A value greater than one
        /// indicates the DynamicData instance is a sequence and <see cref="MemberCount"/> is the sequence length.
        /// </remarks>
        public int MemberCount { get; }

        public int StoredSize { get; }

        /// <summary>
        /// Both counts are plain ints copied from the native struct, so this value keeps no link to
        /// it once built.
        /// </summary>
        internal DynamicDataInfo(ref DDS_DynamicDataInfo native)
        {
            MemberCount = native.member_count;
            StoredSize = native.stored_size;
        }

        public override bool Equals(object other) => other is DynamicDataInfo a && Equals(a);
        /// <summary>
        /// Hash and equality use the same two fields, so equal instances always hash alike.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(MemberCount, StoredSize);
        public bool Equals(DynamicDataInfo other) => MemberCount == other.MemberCount && StoredSize == other.StoredSize;
    }
}
