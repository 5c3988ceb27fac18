/*
 * Maps the Participant topic between its managed form and a native struct layout for the Renlarex
 * DDS runtime, and describes that layout as an appendable dynamic type with fifteen members.
 * ParticipantUnmanaged converts in both directions and owns the native memory of its strings and
 * sequences, which Destroy releases. ParticipantPlugin passes CreateDynamicType's result and both
 * struct types to the interpreted plugin base. ParticipantId is the only key and is handled first,
 * so key-only conversions can return after it. ForeignId, ParticipantRoleId and OrganizationId are
 * required strings, while IRM, Number and FederationCode may be absent.
 */
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using System;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation
{

    /// <summary>
    /// Fields are laid out in the same order as member indices 0 to 14 in CreateDynamicType.
    /// </summary>
    public struct ParticipantUnmanaged : INativeTopicType<Participant>
    {
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private NativeString ParticipantId;
        private NativeString ForeignId;
        private NativeString ParticipantRoleId;
        private NativeString OrganizationId;
        /// <summary>
        /// Status and Type are enum values held directly, so Destroy has nothing to release for
        /// them.
        /// </summary>
        private ParticipantStatusKind Status;
        private ParticipantTypeKind Type;
        private NativeString IRM;
        private NativeString Number;
        private int Order;
        private NativeString FederationCode;
        private NativeSeq Uniforms;
        private NativeSeq Details;

        /// <summary>
        /// Destroy the unmanaged, native memory types used by fields in this
        /// structure. This method must be invoked explicitly because .NET has
        /// no explicit destructors.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Source.Destroy(optionalsOnly);
            StfTime.Destroy(optionalsOnly);
            TimeCode.Destroy(optionalsOnly);
            // IRM, Number and FederationCode are optional, so their storage is released even when
            // optionalsOnly is set.
            IRM.Destroy();
            Number.Destroy();
            FederationCode.Destroy();
            Uniforms.Destroy<BaseUniform, BaseUniformUnmanaged>(optionalsOnly);
            Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
            // Only a full destroy continues past this point to free the key and the three required
            // id strings; with optionalsOnly they keep their memory.
            if (optionalsOnly)
            {
                return;
            }
            ParticipantId.Destroy();
            ForeignId.Destroy();
            ParticipantRoleId.Destroy();
            OrganizationId.Destroy();
        }

        public void FromNative(Participant sample, bool keysOnly = false)
        {
            // Only the key is read before the keysOnly check, so a key-only read leaves every
            // other member of sample as it was.
            sample.ParticipantId = ParticipantId.FromNative();
            if (keysOnly)
            {
                return;
            }

            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            // Required strings use FromNative and optional ones use FromNativeOptional, matching
            // how ToNative wrote them.
            sample.ForeignId = ForeignId.FromNative();
            sample.ParticipantRoleId = ParticipantRoleId.FromNative();
            sample.OrganizationId = OrganizationId.FromNative();
            sample.Status = Status;
            sample.Type = Type;
            sample.IRM = IRM.FromNativeOptional();
            sample.Number = Number.FromNativeOptional();
            sample.Order = Order;
            sample.FederationCode = FederationCode.FromNativeOptional();
            // Both sequences are copied in full, with false for their key-only flag regardless of
            // keysOnly.
            Uniforms.FromNative<BaseUniform, BaseUniformUnmanaged>(sample.Uniforms, false);
            Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            // All four id strings get a bound of 40. The enums start at UNDEFINED, Order starts at
            // 0, and both sequences start at length 0 with maximum Int32.MaxValue. The optional
            // strings are not prepared here.
            ParticipantId.Initialize(40, allocateMemory);
            ForeignId.Initialize(40, allocateMemory);
            ParticipantRoleId.Initialize(40, allocateMemory);
            OrganizationId.Initialize(40, allocateMemory);
            Status = ParticipantStatusKind.UNDEFINED;
            Type = ParticipantTypeKind.UNDEFINED;
            Order = default(int);
            Uniforms.Initialize<BaseUniform, BaseUniformUnmanaged>(0, Int32.MaxValue, allocateMemory);
            Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(0, Int32.MaxValue, allocateMemory);
        }

        public void ToNative(Participant sample, bool keysOnly = false)
        {
            // A null ParticipantId throws before anything is written into this struct.
            if (sample.ParticipantId == null)
            {
                throw new ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
            }

            // ParticipantId is written before the keysOnly check, so a key-only conversion sets
            // only ParticipantId and skips the null checks that follow.
            ParticipantId.ToNative(sample.ParticipantId, 40);
            if (keysOnly)
            {
                return;
            }

            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            // Required strings are checked one at a time as they are reached. A null ForeignId
            // therefore throws after ParticipantId and the three nested members have already been
            // written, leaving the struct partly filled.
            if (sample.ForeignId == null)
            {
                throw new ArgumentNullException("ForeignId", "Non-optional string ForeignId cannot be null.");
            }

            ForeignId.ToNative(sample.ForeignId, 40);
            if (sample.ParticipantRoleId == null)
            {
                throw new ArgumentNullException("ParticipantRoleId", "Non-optional string ParticipantRoleId cannot be null.");
            }

            ParticipantRoleId.ToNative(sample.ParticipantRoleId, 40);
            if (sample.OrganizationId == null)
            {
                throw new ArgumentNullException("OrganizationId", "Non-optional string OrganizationId cannot be null.");
            }

            OrganizationId.ToNative(sample.OrganizationId, 40);
            Status = sample.Status;
            Type = sample.Type;
            // The bounds here are 10 for IRM, 20 for Number and 32 for FederationCode, the same
            // numbers CreateDynamicType declares for those optional members.
            IRM.ToNativeOptional(sample.IRM, 10);
            Number.ToNativeOptional(sample.Number, 20);
            // Order is a plain int with no bound or null check, so it is copied as is.
            Order = sample.Order;
            FederationCode.ToNativeOptional(sample.FederationCode, 32);
            Uniforms.ToNative<BaseUniform, BaseUniformUnmanaged>(sample.Uniforms, false);
            Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }
    }

    internal class ParticipantPlugin : InterpretedTypePlugin<Participant, ParticipantUnmanaged>
    {
        /// <summary>
        /// Uses isPublic false, so the internal type factory and the internal nested types describe
        /// the layout.
        /// </summary>
        internal ParticipantPlugin() : base("global::DradeZa.Feed.ServiceContract.Participant", true, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory support = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember structMember_Source = new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            StructMember structMember_StfTime = new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            StructMember structMember_TimeCode = new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            // ParticipantId, at index 3, is the only member with isKey true.
            StructMember structMember_ParticipantId = new StructMember("ParticipantId", factory.CreateString(40), 3, /* isPointer = */ false, /* isKey = */ true, /* isOptional = */ false);
            // ForeignId, ParticipantRoleId and OrganizationId are required but not keys, so
            // ToNative null-checks them yet writes them only in full conversions.
            StructMember structMember_ForeignId = new StructMember("ForeignId", factory.CreateString(40), 4, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            StructMember structMember_ParticipantRoleId = new StructMember("ParticipantRoleId", factory.CreateString(40), 5, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            StructMember structMember_OrganizationId = new StructMember("OrganizationId", factory.CreateString(40), 6, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            StructMember structMember_Status = new StructMember("Status", ParticipantStatusKindSupport.Instance.GetDynamicTypeInternal(isPublic), 7, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            StructMember structMember_Type = new StructMember("Type", ParticipantTypeKindSupport.Instance.GetDynamicTypeInternal(isPublic), 8, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            // Indices 9, 10 and 12 are the optional members; Order, at index 11, sits between them
            // and is required.
            StructMember structMember_IRM = new StructMember("IRM", factory.CreateString(10), 9, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ true);
            StructMember structMember_Number = new StructMember("Number", factory.CreateString(20), 10, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ true);
            StructMember structMember_Order = new StructMember("Order", factory.GetPrimitiveType<int>(), 11, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            StructMember structMember_FederationCode = new StructMember("FederationCode", factory.CreateString(32), 12, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ true);
            // Both sequences use a maximum of Int32.MaxValue, the same limit Initialize passes.
            StructMember structMember_Uniforms = new StructMember("Uniforms", support.CreateSequenceWithAccessInfo(factory, BaseUniformSupport.Instance.GetDynamicTypeInternal(isPublic), Int32.MaxValue), 13, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            StructMember structMember_Details = new StructMember("Details", support.CreateSequenceWithAccessInfo(factory, BaseExtensionSupport.Instance.GetDynamicTypeInternal(isPublic), Int32.MaxValue), 14, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            DynamicType dynamicType_Participant = support.CreateTypeWithAccessInfo<ParticipantUnmanaged>(factory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).WithName("DradeZa::Feed::ServiceContract::Participant").AddMembers(new[] { structMember_Source,structMember_StfTime,structMember_TimeCode,structMember_ParticipantId,structMember_ForeignId,structMember_ParticipantRoleId,structMember_OrganizationId,structMember_Status,structMember_Type,structMember_IRM,structMember_Number,structMember_Order,structMember_FederationCode,structMember_Uniforms,structMember_Details, }));
            return dynamicType_Participant;
        }
    }
}
