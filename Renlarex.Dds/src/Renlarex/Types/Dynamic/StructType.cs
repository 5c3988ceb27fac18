/*
 * Presents a native struct type code as a dynamic struct type. The parent, extensibility, members
 * and serialized-size limits are all read from Native on each call, so the wrapper keeps no
 * copies. A StructType is either built from a StructBuilder, which creates a new native code and
 * then adds the builder's members in order, or wrapped around an existing NativeTypeCode.
 */
using Omg.Types;
using Omg.Types.Dynamic;
using Renlarex.Utility;
using System.Collections;
using System.Collections.Generic;
using NativeInterface = Renlarex.Dds.NativeInterface;

namespace Renlarex.Types.Dynamic
{
    [System.Diagnostics.DebuggerDisplay("struct {Name}")]
    public class StructType : DynamicType, IStructType
    {
        #region Fields

        /// <summary>
        /// All bits set, which equals uint.MaxValue.
        /// </summary>
        internal const uint InvalidMemberIndex = 0xffffffff;

        #endregion

        #region Properties

        /// <summary>
        /// Marked MaybeNull, so callers must allow for a null parent.
        /// </summary>
        [MaybeNull]
        public StructType Parent => Native.Parent;

        IStructType IStructType.Parent => Parent;

        public ExtensibilityKind ExtensibilityKind => Native.ExtensibilityKind;

        public IEnumerable<StructMember> Members => Native.StructMembers;

        IEnumerable<IMember> IConstructedType.Members => Members;

        IEnumerable<IStructMember> IStructType.Members => Members;

        public uint MemberCount => Native.MemberCount;

        #endregion

        #region Constructors

        /// <summary>
        /// The native code is created first from the name, parent and extensibility, and members
        /// are then added one at a time in builder order, so member indices follow the builder's
        /// list. sharedTypeCodes is passed straight to CreateStructTypeCode.
        /// </summary>
        internal StructType(StructBuilder builder, bool sharedTypeCodes = false)
            : base(Dds.NativeInterface.NativeTypeCode
                  .CreateStructTypeCode(
                      builder.Name,
                      builder.Parent,
                      builder.ExtensibilityKind,
                      sharedTypeCodes)
                  )
        {
            foreach (var member in builder.Members)
            {
                Native.AddMember(member);
            }
        }

        internal StructType(Dds.NativeInterface.NativeTypeCode nativeTypeCode)
            : base(nativeTypeCode)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// May return null, as MaybeNull marks; Native does the lookup, and the name overload below
        /// works the same way.
        /// </summary>
        [return: MaybeNull]
        public StructMember GetMember(uint index)
        {
            return Native.GetStructMember(index);
        }

        [return: MaybeNull]
        IMember IConstructedType.GetMember(uint index)
        {
            return GetMember(index);
        }

        [return: MaybeNull]
        public StructMember GetMember(string name)
        {
            return Native.GetStructMember(name);
        }

        [return: MaybeNull]
        IMember IConstructedType.GetMember(string name)
        {
            return GetMember(name);
        }

        public uint FindMemberByName(string name)
        {
            return Native.FindMemberByName(name);
        }

        public uint FindMemberById(int id)
        {
            return Native.FindMemberById(id);
        }

        /// <summary>
        /// representationId defaults to 0 and is passed unchanged to Native, which computes the
        /// size; the min-size and key max-size methods below work the same way.
        /// </summary>
        public uint GetCdrSerializedSampleMaxSize(short representationId = 0)
        {
            return Native.GetCdrSerializedSampleMaxSize(representationId);
        }

        public uint GetCdrSerializedSampleMinSize(short representationId = 0)
        {
            return Native.GetCdrSerializedSampleMinSize(representationId);
        }

        public uint GetCdrSerializedSampleKeyMaxSize(short representationId = 0)
        {
            return Native.GetCdrSerializedSampleKeyMaxSize(representationId);
        }

        #endregion
    }
}
