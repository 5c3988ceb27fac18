/*
 * Wraps one native DDS type code handle so the dynamic type layer can build types and read them
 * back. Nearly every native call follows one pattern: an exception code starts as no-exception, is
 * passed by ref, and is then checked by ReturnCode.CheckResult, which turns failures into managed
 * errors. The static Create methods make a type code through the shared factory instance, struct,
 * union and enum codes start with no members, and AddMember fills them in. The Get and Find
 * methods and the member list properties read members back. The OwnershipKind chosen at
 * construction decides how the handle is freed, and Dispose frees it only when the type code is
 * owned.
 */
using System;
using System.Collections.Generic;
using Renlarex.Dds.NativeInterface.Generated;
using Renlarex.Dds.NativeInterface.Helpers;
using Renlarex.Types.Dynamic;

namespace Renlarex.Dds.NativeInterface
{
    internal class NativeTypeCode : IDisposable
    {
        /// <summary>
        /// Becomes true on the first Dispose call, whether from Dispose() or the finalizer, so
        /// later calls do nothing.
        /// </summary>
        public bool Disposed { get; private set; } = false;

        /// <summary>
        /// Used in two places: as the member flag value when a struct member is neither key nor
        /// required, and as the modifier argument of create_value_tc_ex.
        /// </summary>
        private const short VmNone = 0;
        /// <summary>
        /// Passed unchanged to add_member_ex for every struct member this class adds.
        /// </summary>
        private const short PublicMember = 1;

        /// <summary>
        /// Passed to add_member_ex as the bitfield argument for every struct member.
        /// </summary>
        private const short TypeCodeNotBitfield = -1;

        /// <summary>
        /// True for Full and Shallow ownership. Dispose(true) releases Handle only when this is
        /// set, so borrowed (None) type codes are never freed here.
        /// </summary>
        private readonly bool isOwned;

        /// <summary>
        /// The native wrapper. Its release callback is fixed by the constructor's ownership switch
        /// and never changes afterwards.
        /// </summary>
        internal DDS_TypeCode Handle { get; }

        internal string Name
        {
            get
            {
                // A kind that has no name makes the native call report a bad-kind exception. That
                // one case returns null instead of throwing. Any other error still throws through
                // CheckResult.
                DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                IntPtr native = DDS_TypeCode.name(Handle, ref e);
                if (e == DDS_ExceptionCode_t.DDS_BADKIND_USER_EXCEPTION_CODE)
                {
                    return null;
                }

                ReturnCode.CheckResult(e);
                return StringHelper.FromNative(native);
            }
        }

        internal Omg.Types.Dynamic.TypeKind Kind
        {
            get
            {
                DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                DDS_TCKind native = DDS_TypeCode.kind(Handle, ref e);
                ReturnCode.CheckResult(e);
                return native.FromNative();
            }
        }

        internal Omg.Types.ExtensibilityKind ExtensibilityKind
        {
            get
            {
                DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                DDS_ExtensibilityKind native = DDS_TypeCode.extensibility_kind(
                    Handle,
                    ref e);
                ReturnCode.CheckResult(e);
                // A direct numeric cast, so it relies on the native and managed extensibility
                // enums sharing the same values.
                return (Omg.Types.ExtensibilityKind)native;
            }
        }

        internal IEnumerable<StructMember> StructMembers
        {
            get
            {
                // Members are read eagerly into an array rather than yielded lazily. Each
                // GetStructMember call queries the member count again, so a type with n members
                // makes n+1 count calls.
                DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                uint memberCount = DDS_TypeCode.member_count(Handle, ref e);
                ReturnCode.CheckResult(e);

                StructMember[] members = new StructMember[memberCount];
                for (uint i = 0; i < memberCount; i++)
                {
                    members[i] = GetStructMember(i);
                }
                return members;
            }
        }

        internal IEnumerable<UnionMember> UnionMembers
        {
            get
            {
                // Same pattern as StructMembers, with each element built by GetUnionMember, which
                // also reads that member's labels.
                DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                uint memberCount = DDS_TypeCode.member_count(Handle, ref e);
                ReturnCode.CheckResult(e);

                UnionMember[] members = new UnionMember[memberCount];
                for (uint i = 0; i < memberCount; i++)
                {
                    members[i] = GetUnionMember(i);
                }
                return members;
            }
        }

        internal IEnumerable<EnumMember> EnumMembers
        {
            get
            {
                // Same pattern as StructMembers, with each element holding only a name and an
                // ordinal read by GetEnumMember.
                DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                uint memberCount = DDS_TypeCode.member_count(Handle, ref e);
                ReturnCode.CheckResult(e);

                EnumMember[] members = new EnumMember[memberCount];
                for (uint i = 0; i < memberCount; i++)
                {
                    members[i] = GetEnumMember(i);
                }
                return members;
            }
        }

        internal uint Bounds
        {
            get
            {
                // Reads the native length of this type code. Any error the native side reports,
                // such as one for a kind without a length, is thrown by CheckResult.
                DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                uint bounds = DDS_TypeCode.length(Handle, ref e);
                ReturnCode.CheckResult(e);
                return bounds;
            }
        }

        internal uint ArrayDimensionCount
        {
            get
            {
                DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                uint dimensionCount = DDS_TypeCode.array_dimension_count(
                    Handle, ref e);
                ReturnCode.CheckResult(e);
                return dimensionCount;
            }
        }

        internal uint TotalElementCount
        {
            get
            {
                DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                uint totalElementCount = DDS_TypeCode.element_count(Handle, ref e);
                ReturnCode.CheckResult(e);
                return totalElementCount;
            }
        }

        /// <summary>
        /// Returns the element type of this type code, wrapped by DynamicType.FromNative.
        /// </summary>
        internal DynamicType ContentType
        {
            get
            {
                DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                IntPtr native = DDS_TypeCode.content_type(Handle, ref e);
                ReturnCode.CheckResult(e);
                return DynamicType.FromNative(native);
            }
        }

        internal StructType Parent
        {
            get
            {
                DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                IntPtr native = DDS_TypeCode.concrete_base_type(Handle, ref e);
                ReturnCode.CheckResult(e);
                // A zero pointer means there is no base type, so the result is null. Otherwise the
                // wrapper is cast to StructType, and that cast throws InvalidCastException if
                // FromNative returns some other DynamicType.
                return native == IntPtr.Zero ? null : (StructType)DynamicType.FromNative(native);
            }
        }

        internal DynamicType Discriminator
        {
            get
            {
                DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                IntPtr native = DDS_TypeCode.discriminator_type(
                   Handle,
                   ref e);
                ReturnCode.CheckResult(e);
                return DynamicType.FromNative(native);
            }
        }

        internal uint MemberCount
        {
            get
            {
                DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                uint count = DDS_TypeCode.member_count(Handle, ref e);
                ReturnCode.CheckResult(e);
                return count;
            }
        }

        /// <summary>
        /// Uses a two-pass native call. The first call passes a null buffer so the native side
        /// writes the required length into dummyLength through lengthRef's pointer. A CString of
        /// that size is then allocated and filled by the second call.
        /// </summary>
        internal string ToStringImpl()
        {
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
            uint dummyLength = 0;
            Ref<uint> lengthRef = new Ref<uint>(ref dummyLength);

            DDS_TypeCode.to_string(Handle, IntPtr.Zero, lengthRef.Pointer, ref e);
            ReturnCode.CheckResult(e);

            using CString str = new CString((int)dummyLength);
            DDS_TypeCode.to_string(Handle, str, lengthRef.Pointer, ref e);

            return str.ToString();
        }

        internal bool IsAliasPointer
        {
            get
            {
                DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                DDS_Boolean native = DDS_TypeCode.is_alias_pointer(Handle, ref e);
                ReturnCode.CheckResult(e);
                return native.FromNative();
            }
        }

        /// <summary>
        /// Wraps a pointer owned elsewhere. OwnershipKind.None means this object never frees it and
        /// its finalizer is suppressed.
        /// </summary>
        internal NativeTypeCode(IntPtr native)
            : this(native, OwnershipKind.None)
        {
        }

        /// <summary>
        /// Asks the native side whether the two type codes are equal. other must not be null,
        /// because its Handle is read directly.
        /// </summary>
        internal bool EqualsImpl(NativeTypeCode other)
        {
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
            DDS_Boolean native = DDS_TypeCode.equal(
                Handle,
                other.Handle,
                ref e);
            ReturnCode.CheckResult(e);
            return native.FromNative();
        }

        /// <summary>
        /// Full frees the handle with delete_tc, Shallow frees it with delete_builtin_tcI, and None
        /// never frees it.
        /// </summary>
        internal enum OwnershipKind
        {
            Full, Shallow, None
        }

        private NativeTypeCode(IntPtr native, OwnershipKind ownership)
        {
            isOwned = ownership != OwnershipKind.None;

            switch (ownership)
            {
                case OwnershipKind.Full:
                    // The callback runs when Handle is released. It reports success only if the
                    // factory delete left no exception code.
                    Handle = new DDS_TypeCode(
                        native,
                        (IntPtr ptr) =>
                        {
                            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                            DDS_TypeCodeFactory.delete_tc(
                                (DDS_TypeCodeFactory)DDS_TypeCodeFactory.get_instance(),
                                ptr,
                                ref e);
                            return ReturnCode.IsOk(e);
                        }
                        );
                    break;
                case OwnershipKind.Shallow:
                    // Shallow ownership is chosen by the Create methods when their shared flag is
                    // true, and it releases the handle through the builtin delete call instead of
                    // delete_tc.
                    Handle = new DDS_TypeCode(
                        native,
                        (IntPtr ptr) =>
                        {
                            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                            DDS_TypeCodeFactory.delete_builtin_tcI(
                                (DDS_TypeCodeFactory)DDS_TypeCodeFactory.get_instance(),
                                ptr,
                                ref e);
                            return ReturnCode.IsOk(e);
                        }
                        );

                    // Runs after the handle wrapper exists and clears the native copyable flag on
                    // every Shallow type code.
                    DDS_TypeCode.set_is_copyableI(Handle, DDS_Boolean.False);

                    break;
                case OwnershipKind.None:
                    Handle = new DDS_TypeCode(native, null);
                    // Make sure the GC will not clean up the managed object
                    // unexpectedly and trigger a native free of a memory location
                    // that's owned by a native component other than this library.
                    GC.SuppressFinalize(this);
                    GC.SuppressFinalize(Handle);
                    break;
            }

            // Checks the wrapped handle through ReturnCode.CheckResult before the object is handed
            // out, for all three ownership kinds.
            ReturnCode.CheckResult(Handle);
        }

        /// <summary>
        /// Key is checked first, so a key member gives 1 even if it is also optional. A non-key
        /// required member gives 2, and a non-key optional member gives VmNone (0). For example,
        /// IsKey=false and IsOptional=false gives 2.
        /// </summary>
        private char GetMemberFlags(StructMember member)
        {
            return (char)(member.IsKey ?
                1 :
                !member.IsOptional ?
                2 :
                VmNone);
        }

        internal void AddMember(StructMember member)
        {
            // Appends a struct member to this type code. The nested member type is linked through
            // its own native handle, and the name CString is released only after the native call
            // returns.
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;

            using CString name = (CString)member.Name;
            DDS_TypeCode.add_member_ex(
                Handle,
                name,
                member.Id,
                member.Type.Native.Handle,
                GetMemberFlags(member),
                PublicMember,
                member.IsExternal.ToNative(),
                TypeCodeNotBitfield,
                ref e);

            ReturnCode.CheckResult(e);
        }

        internal void AddMember(UnionMember member)
        {
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;

            using CString name = (CString)member.Name;
            // The labels are copied into a native long sequence that lives until the method ends,
            // which covers the add_member_to_union call.
            using var labels = NativeSeqWrapper<DDS_LongSeq, int>.CreateFrom(
                member.Labels);
            DDS_TypeCode.add_member_to_union(
                Handle,
                name,
                member.Id,
                labels.Native,
                member.Type.Native.Handle,
                member.IsExternal.ToNative(),
                ref e);

            ReturnCode.CheckResult(e);
        }

        internal void AddMember(EnumMember member)
        {
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;

            using CString name = (CString)member.Name;
            // Enum members carry only a name and an ordinal. Whatever the native side reports
            // about the ordinal is raised by CheckResult.
            DDS_TypeCode.add_member_to_enum(
                Handle,
                name,
                member.Ordinal,
                ref e);

            ReturnCode.CheckResult(e);
        }

        internal uint GetArrayDimension(uint index)
        {
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
            // index selects which dimension's size is read. An invalid index surfaces as the
            // exception CheckResult raises.
            uint dimension = DDS_TypeCode.array_dimension(Handle, index, ref e);
            ReturnCode.CheckResult(e);
            return dimension;
        }

        /// <summary>
        /// This call and the three setters below pass straight to native functions that take no
        /// exception code, so nothing here checks their result.
        /// </summary>
        internal void SetSampleAccessInfo(IntPtr accessInfo)
        {
            DDS_TypeCode.set_sample_access_infoI(Handle, accessInfo);
        }

        internal void SetTypePlugin(IntPtr typePlugin)
        {
            DDS_TypeCode.set_type_pluginI(Handle, typePlugin);
        }

        internal void SetSequenceSampleAccessInfo()
        {
            DDS_TypeCode.set_sequence_saiI(Handle);
        }

        internal void SetExternalArrayAccessInfo(
            IntPtr accessInfo)
        {
            DDS_TypeCode.set_external_array_saiI(Handle, accessInfo);
        }

        /// <summary>
        /// Returns the native member index. The name-based GetStructMember, GetUnionMember and
        /// GetEnumMember overloads pass this value on, and they map uint.MaxValue to null.
        /// </summary>
        internal uint FindMemberByName(string name)
        {
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;

            using CString cname = (CString)name;
            var index = DDS_TypeCode.find_member_by_name(Handle, cname, ref e);
            ReturnCode.CheckResult(e);

            return index;
        }

        /// <summary>
        /// Returns the index of the member that matches the given label. Native errors throw
        /// through CheckResult.
        /// </summary>
        internal uint FindMemberByLabel(int label)
        {
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;

            var index = DDS_TypeCode.find_member_by_label(Handle, label, ref e);
            ReturnCode.CheckResult(e);

            return index;
        }

        /// <summary>
        /// Returns the index of the member with the given id. Native errors throw through
        /// CheckResult.
        /// </summary>
        internal uint FindMemberById(int id)
        {
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;

            var index = DDS_TypeCode.find_member_by_id(Handle, id, ref e);
            ReturnCode.CheckResult(e);

            return index;
        }

        /// <summary>
        /// representationId is passed unchanged. This method and the next two differ only in which
        /// native size query they call.
        /// </summary>
        internal uint GetCdrSerializedSampleMaxSize(short representationId)
        {
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;

            var maxSize = DDS_TypeCode.cdr_serialized_sample_max_size(Handle, representationId, ref e);
            ReturnCode.CheckResult(e);

            return maxSize;
        }

        internal uint GetCdrSerializedSampleMinSize(short representationId)
        {
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;

            var minSize = DDS_TypeCode.cdr_serialized_sample_min_size(Handle, representationId, ref e);
            ReturnCode.CheckResult(e);

            return minSize;
        }

        internal uint GetCdrSerializedSampleKeyMaxSize(short representationId)
        {
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;

            var maxSize = DDS_TypeCode.cdr_serialized_sample_key_max_size(Handle, representationId, ref e);
            ReturnCode.CheckResult(e);

            return maxSize;
        }

        internal StructMember GetStructMember(uint index)
        {
            // uint.MaxValue yields null instead of an exception. An index at or beyond MemberCount
            // throws. For example, with 3 members, index 3 throws with "Incorrect member index 3
            // out of 2".
            StructMember m = null;
            if (index != uint.MaxValue)
            {
                if (index < MemberCount)
                {
                    DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                    // Each attribute is read in its own native call, and each result is checked
                    // before the next call, so a failure stops before the member is built.
                    IntPtr type = DDS_TypeCode.member_type(Handle, index, ref e);
                    ReturnCode.CheckResult(e);

                    IntPtr native = DDS_TypeCode.member_name(Handle, index, ref e);
                    ReturnCode.CheckResult(e);

                    int id = DDS_TypeCode.member_id(Handle, index, ref e);
                    ReturnCode.CheckResult(e);

                    DDS_Boolean ptr = DDS_TypeCode.is_member_pointer(Handle, index, ref e);
                    ReturnCode.CheckResult(e);

                    DDS_Boolean key = DDS_TypeCode.is_member_key(Handle, index, ref e);
                    ReturnCode.CheckResult(e);

                    DDS_Boolean required = DDS_TypeCode.is_member_required(Handle, index, ref e);
                    ReturnCode.CheckResult(e);

                    // The last argument is the negation of is_member_required, so a member that is
                    // not required comes back as optional. This mirrors GetMemberFlags on the add
                    // side.
                    m = new StructMember(
                        StringHelper.FromNative(native),
                        DynamicType.FromNative(type),
                        id,
                        ptr.FromNative(),
                        key.FromNative(),
                        !required.FromNative());
                }
                else
                {
                    throw new IndexOutOfRangeException(
                        string.Format(
                            "Incorrect member index {0} out of {1}",
                            index,
                            MemberCount - 1));
                }
            }

            return m;
        }

        internal UnionMember GetUnionMember(uint index)
        {
            // Applies the same uint.MaxValue and range rules as GetStructMember.
            UnionMember m = null;
            if (index != uint.MaxValue)
            {
                if (index < MemberCount)
                {
                    DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                    IntPtr typerep = DDS_TypeCode.member_type(Handle, index, ref e);
                    ReturnCode.CheckResult(e);

                    DynamicType type = DynamicType.FromNative(typerep);

                    IntPtr nat = DDS_TypeCode.member_name(Handle, index, ref e);
                    ReturnCode.CheckResult(e);
                    string name = StringHelper.FromNative(nat);

                    int id = DDS_TypeCode.member_id(Handle, index, ref e);
                    ReturnCode.CheckResult(e);

                    DDS_Boolean ptr = DDS_TypeCode.is_member_pointer(Handle, index, ref e);
                    ReturnCode.CheckResult(e);
                    // The pointer flag is stored in key and passed as the last UnionMember
                    // argument. The key flag itself is not read for union members.
                    bool key = ptr.FromNative();

                    uint labelCount = DDS_TypeCode.member_label_count(
                        Handle, index, ref e);
                    ReturnCode.CheckResult(e);

                    // labelCount sizes the array, and each label is then read with its own native
                    // call by member and label index. Zero labels give an empty array.
                    int[] labels = new int[labelCount];
                    for (uint i = 0; i < labelCount; ++i)
                    {
                        int label = DDS_TypeCode.member_label(
                            Handle, index, i, ref e);
                        ReturnCode.CheckResult(e);

                        labels[i] = label;
                    }

                    m = new UnionMember(
                        name,
                        type,
                        labels,
                        id,
                        key);
                }
                else
                {
                    throw new IndexOutOfRangeException(
                        string.Format(
                            "Incorrect member index {0} out of {1}",
                            index,
                            MemberCount - 1));
                }
            }

            return m;
        }

        internal EnumMember GetEnumMember(uint index)
        {
            // Applies the same uint.MaxValue and range rules as GetStructMember, and reads only
            // the name and ordinal.
            EnumMember m = null;
            if (index != uint.MaxValue)
            {
                if (index < MemberCount)
                {
                    DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
                    IntPtr native = DDS_TypeCode.member_name(Handle, index, ref e);
                    ReturnCode.CheckResult(e);
                    string name = StringHelper.FromNative(native);

                    int ordinal = DDS_TypeCode.member_ordinal(Handle, index, ref e);
                    ReturnCode.CheckResult(e);

                    m = new EnumMember(name, ordinal);
                }
                else
                {
                    throw new IndexOutOfRangeException(
                        string.Format(
                            "Incorrect member index {0} out of {1}",
                            index,
                            MemberCount - 1));
                }
            }

            return m;
        }

        internal StructMember GetStructMember(string name)
        {
            // Looks up by name and then by index, so the null and exception rules of the index
            // overload apply to whatever index FindMemberByName returns.
            return GetStructMember(FindMemberByName(name));
        }

        internal UnionMember GetUnionMember(string name)
        {
            return GetUnionMember(FindMemberByName(name));
        }

        internal EnumMember GetEnumMember(string name)
        {
            return GetEnumMember(FindMemberByName(name));
        }

        /// <summary>
        /// String type codes are always created with Full ownership, so disposing the result
        /// deletes them through delete_tc.
        /// </summary>
        internal static NativeTypeCode CreateStringTypeCode(uint bounds)
        {
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
            var typecodeAddress = DDS_TypeCodeFactory.create_string_tc(
                (DDS_TypeCodeFactory)DDS_TypeCodeFactory.get_instance(),
                bounds,
                ref e);
            ReturnCode.CheckResult(e);

            return new NativeTypeCode(typecodeAddress, OwnershipKind.Full);
        }

        /// <summary>
        /// Same as CreateStringTypeCode, using the wide-string factory call.
        /// </summary>
        internal static NativeTypeCode CreateWideStringTypeCode(uint bounds)
        {
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
            var typecodeAddress = DDS_TypeCodeFactory.create_wstring_tc(
                (DDS_TypeCodeFactory)DDS_TypeCodeFactory.get_instance(),
                bounds,
                ref e);
            ReturnCode.CheckResult(e);

            return new NativeTypeCode(typecodeAddress, OwnershipKind.Full);
        }

        /// <summary>
        /// The element type is referenced by its handle. sharedTypeCode picks Shallow over Full
        /// ownership for the new sequence code.
        /// </summary>
        internal static NativeTypeCode CreateSequenceTypeCode(
            NativeTypeCode elementType,
            uint bounds,
            bool sharedTypeCode)
        {
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
            var typecodeAddress = DDS_TypeCodeFactory.create_sequence_tc(
                (DDS_TypeCodeFactory)DDS_TypeCodeFactory.get_instance(),
                bounds,
                elementType.Handle,
                ref e);
            ReturnCode.CheckResult(e);

            return new NativeTypeCode(typecodeAddress, sharedTypeCode ? OwnershipKind.Shallow : OwnershipKind.Full);
        }

        internal static NativeTypeCode CreateStructTypeCode(
            string name,
            StructType parent,
            Omg.Types.ExtensibilityKind kind,
            bool sharedTypeCodes)
        {
            var typecodeAddress = IntPtr.Zero;
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;

            using CString cname = (CString)name;

            // With no parent, a plain struct code is made. With a parent, a value type code is
            // made with the parent's handle as its base, and that base is what the Parent property
            // later reads back.
            if (parent == null)
            {
                // An empty, initialized member sequence is passed, so the type starts with no
                // members and AddMember fills it in later.
                DDS_StructMemberSeq members;
                DDS_StructMemberSeq.initialize(out members);
                typecodeAddress = DDS_TypeCodeFactory.create_struct_tc_ex(
                    (DDS_TypeCodeFactory)DDS_TypeCodeFactory.get_instance(),
                    cname,
                    (DDS_ExtensibilityKind)kind,
                    members,
                    ref e);
            }
            else
            {
                DDS_ValueMemberSeq members;
                DDS_ValueMemberSeq.initialize(out members);
                typecodeAddress = DDS_TypeCodeFactory.create_value_tc_ex(
                    (DDS_TypeCodeFactory)DDS_TypeCodeFactory.get_instance(),
                    cname,
                    (DDS_ExtensibilityKind)kind,
                    VmNone,
                    parent.Native.Handle,
                    members,
                    ref e);
            }

            ReturnCode.CheckResult(e);
            return new NativeTypeCode(typecodeAddress, sharedTypeCodes ? OwnershipKind.Shallow : OwnershipKind.Full);
        }

        internal static NativeTypeCode CreateArrayTypeCode(
            NativeTypeCode elementType,
            IEnumerable<uint> dimensions,
            bool sharedTypeCodes)
        {
            var typecodeAddress = IntPtr.Zero;
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;

            // The dimensions are copied into a native unsigned long sequence, one entry per
            // dimension, and released when the method returns.
            using var ddimensions = NativeSeqWrapper<DDS_UnsignedLongSeq, uint>.CreateFrom(dimensions);
            typecodeAddress = DDS_TypeCodeFactory.create_array_tc(
                (DDS_TypeCodeFactory)DDS_TypeCodeFactory.get_instance(),
                ddimensions.Native,
                elementType.Handle,
                ref e);

            ReturnCode.CheckResult(e);
            return new NativeTypeCode(typecodeAddress, sharedTypeCodes ? OwnershipKind.Shallow : OwnershipKind.Full);
        }

        /// <summary>
        /// The discriminator is referenced by handle. defaultIndex is passed unchanged to the
        /// factory, and members are added later through AddMember(UnionMember).
        /// </summary>
        internal static NativeTypeCode CreateUnionTypeCode(
            string name,
            NativeTypeCode discriminator,
            Omg.Types.ExtensibilityKind kind,
            int defaultIndex,
            bool sharedTypeCodes)
        {
            var typecodeAddress = IntPtr.Zero;
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;

            using CString cname = (CString)name;
            DDS_UnionMemberSeq members;
            DDS_UnionMemberSeq.initialize(out members);
            typecodeAddress = DDS_TypeCodeFactory.create_union_tc_ex(
                (DDS_TypeCodeFactory)DDS_TypeCodeFactory.get_instance(),
                cname,
                (DDS_ExtensibilityKind)kind,
                discriminator.Handle,
                defaultIndex,
                members,
                ref e);

            ReturnCode.CheckResult(e);
            return new NativeTypeCode(typecodeAddress, sharedTypeCodes ? OwnershipKind.Shallow : OwnershipKind.Full);
        }

        /// <summary>
        /// Enum codes start empty like struct codes, and AddMember(EnumMember) appends the
        /// enumerators.
        /// </summary>
        internal static NativeTypeCode CreateEnumTypeCode(
            string name,
            Omg.Types.ExtensibilityKind kind,
            bool sharedTypeCode)
        {
            var typecodeAddress = IntPtr.Zero;
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;

            using CString cname = (CString)name;
            DDS_EnumMemberSeq members;
            DDS_EnumMemberSeq.initialize(out members);

            typecodeAddress = DDS_TypeCodeFactory.create_enum_tc_ex(
                (DDS_TypeCodeFactory)DDS_TypeCodeFactory.get_instance(),
                cname,
                (DDS_ExtensibilityKind)kind,
                members,
                ref e);

            ReturnCode.CheckResult(e);
            return new NativeTypeCode(typecodeAddress, sharedTypeCode ? OwnershipKind.Shallow : OwnershipKind.Full);
        }

        /// <summary>
        /// isExternal is converted to the native boolean and passed to create_alias_tc.
        /// </summary>
        internal static NativeTypeCode CreateAliasTypeCode(
            string name,
            NativeTypeCode relatedType,
            bool isExternal,
            bool sharedTypeCode)
        {
            var typecodeAddress = IntPtr.Zero;
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;

            using CString cname = (CString)name;
            typecodeAddress = DDS_TypeCodeFactory.create_alias_tc(
                (DDS_TypeCodeFactory)DDS_TypeCodeFactory.get_instance(),
                cname,
                relatedType.Handle,
                isExternal.ToNative(),
                ref e);

            ReturnCode.CheckResult(e);
            return new NativeTypeCode(typecodeAddress, sharedTypeCode ? OwnershipKind.Shallow : OwnershipKind.Full);
        }

        internal static NativeTypeCode CreateFromBuiltinTopicData(IntPtr builtinTopicData, IntPtr typeObject)
        {
            // A zero typeObject returns null. Otherwise the converted pointer is checked and
            // wrapped with Full ownership.
            if (typeObject != IntPtr.Zero)
            {
                /*
                * It is not necessary to free the topic data typecode here, as
                * the returned typecode will own the resource.
                */
                return new NativeTypeCode(
                    ReturnCode.CheckResult(DDS_TypeObject.convert_to_typecode(
                        typeObject)),
                    OwnershipKind.Full);
            }

            return null;
        }

        /// <summary>
        /// The copy is always Full-owned, whatever the ownership of this instance, so disposing the
        /// clone deletes only the copy.
        /// </summary>
        internal NativeTypeCode Clone()
        {
            DDS_ExceptionCode_t e = DDS_ExceptionCode_t.DDS_NO_EXCEPTION_CODE;
            // Both the returned pointer and the exception code are checked before the copy is
            // wrapped.
            var tcCopyAddress = ReturnCode.CheckResult(DDS_TypeCodeFactory.clone_tc(
                (DDS_TypeCodeFactory)DDS_TypeCodeFactory.get_instance(),
                Handle,
                ref e));
            ReturnCode.CheckResult(e);

            return new NativeTypeCode(tcCopyAddress, OwnershipKind.Full);
        }

        /// <summary>
        /// Only the explicit Dispose path (disposing true) releases the handle, and only when it is
        /// owned. The finalizer path just marks the object disposed.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                /* We dispose of this handle when we have created the typecode and copy-by-reference
                 * to other members, concrete base types and user datas in strings and sequences.
                 * A member holds the ownership of its typecode.
                 * Furthermore, we allow the typecode to be non owned (null) so that we can use it
                 * with pointers to typecodes owned by native code.
                 */
                if (disposing && isOwned)
                {
                    Handle.Dispose();
                }
                Disposed = true;
            }
        }

        /// <summary>
        /// Does not run for None-owned instances, because their constructor suppresses
        /// finalization.
        /// </summary>
        ~NativeTypeCode()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            // Prevents the finalizer from calling Dispose(false) again on an object that is
            // already disposed.
            GC.SuppressFinalize(this);
        }
    }
}
