using System;
using Omg.Types.Dynamic;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Utility;

namespace Renlarex.Types.Dynamic
{
    /// <summary>
    /// Information for a member or element of a DynamicData instance.
    /// </summary>
    public struct MemberInfo : IEquatable<MemberInfo>
    {
        /// <summary>
        /// The member identifier.
        /// </summary>
        /// <remarks>
        /// If the DynamicData type is a member of DynamicData, the id is the key into DynamicData.
        /// The available member ids are specified in the DynamicType.
        /// If the DynamicData type is inside a sequence, the id is the index of the sequence element,
        /// with a value between 0 and one less than the length of the sequence.
        /// Otherwise, the member id is <see cref="LengthUnlimited"/>.
        /// </remarks>
        public int MemberId { get; }
        /// <summary>
        /// The member name.
        /// </summary>
        /// <remarks>
        /// If the DynamicData type is a member of DynamicData, the name is the key into DynamicData.
        /// The available member names are specified in the DynamicType.
        /// If the DynamicData type is inside a sequence or array type, this is null.
        /// </remarks>
        [MaybeNull]
        public string MemberName { get; }
        /// <summary>
        /// A boolean value indicating whether or not a member exists.
        /// </summary>
        /// <remarks>
        /// For optional members that are not set, MemberExists is false.
        /// For a non-optional member MemberExists is always true.
        /// </remarks>
        public bool MemberExists
        {
            get;
        }
        public TypeKind MemberKind
        {
            get;
        }
        public uint RepresentationCount
        {
            get;
        }
        public uint ElementCount
        {
            get;
        }
        public TypeKind ElementKind
        {
            get;
        }

        /// <summary>
        /// All seven properties are set once here, and none can be changed after construction.
        /// </summary>
        internal MemberInfo(ref DDS_DynamicDataMemberInfo native)
        {
            MemberId = native.member_id;
            // For elements of a sequence or array this can be null, as the remarks above say.
            MemberName = StringHelper.FromNative(native.member_name);
            MemberExists = GlobalHelpers.FromNative(native.member_exists);
            MemberKind = GlobalHelpers.FromNative(native.member_kind);
            RepresentationCount = native.representation_count;
            ElementCount = native.element_count;
            ElementKind = GlobalHelpers.FromNative(native.element_kind);
        }

        public override bool Equals(object other) => other is MemberInfo a && Equals(a);
        /// <summary>
        /// HashCode.Combine accepts a null MemberName, so elements without a name still hash.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(MemberId, MemberName, MemberExists, MemberKind, RepresentationCount, ElementCount, ElementKind);

        /// <summary>
        /// This compares all seven properties. A field added later needs to go here and into
        /// GetHashCode.
        /// </summary>
        public bool Equals(MemberInfo other)
        {
            // String == compares content ordinally, and two null names count as equal.
            return MemberId == other.MemberId
             && MemberName == other.MemberName
             && MemberExists == other.MemberExists
             && MemberKind == other.MemberKind
             && RepresentationCount == other.RepresentationCount
             && ElementCount == other.ElementCount
             && ElementKind == other.ElementKind;
        }
    }
}
