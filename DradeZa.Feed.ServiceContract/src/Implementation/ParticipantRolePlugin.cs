/*
 * Maps the ParticipantRole topic between its managed form and a native struct layout for the
 * Renlarex DDS runtime, and describes that layout as an appendable dynamic type with six members.
 * ParticipantRoleUnmanaged copies samples in both directions, prepares its members in Initialize
 * and releases native memory in Destroy. ParticipantRolePlugin hands CreateDynamicType's result
 * and both struct types to the interpreted plugin base. ParticipantRoleId is the single key and is
 * handled first in both copy directions.
 */
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using System;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation
{

    /// <summary>
    /// Fields follow member indices 0 to 5 of CreateDynamicType, and this type has no optional
    /// members.
    /// </summary>
    public struct ParticipantRoleUnmanaged : INativeTopicType<ParticipantRole>
    {
        private BaseSourceUnmanaged Source;
        private StfTimeUnmanaged StfTime;
        private QuamemexTimeCodeUnmanaged TimeCode;
        private NativeString ParticipantRoleId;
        private NativeString Name;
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
            // Details holds BaseCodeValue entries and receives optionalsOnly itself.
            Details.Destroy<BaseCodeValue, BaseCodeValueUnmanaged>(optionalsOnly);
            // With no optional strings, optionalsOnly releases nothing at this level;
            // ParticipantRoleId and Name are freed only by a full destroy.
            if (optionalsOnly)
            {
                return;
            }
            ParticipantRoleId.Destroy();
            Name.Destroy();
        }

        public void FromNative(ParticipantRole sample, bool keysOnly = false)
        {
            // A key-only read fills just ParticipantRoleId and returns.
            sample.ParticipantRoleId = ParticipantRoleId.FromNative();
            if (keysOnly)
            {
                return;
            }

            Source.FromNative(sample.Source, keysOnly);
            StfTime.FromNative(sample.StfTime, keysOnly);
            TimeCode.FromNative(sample.TimeCode, keysOnly);
            sample.Name = Name.FromNative();
            // The sequence is copied in full, whatever keysOnly was.
            Details.FromNative<BaseCodeValue, BaseCodeValueUnmanaged>(sample.Details, false);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Source.Initialize(allocatePointers, allocateMemory);
            StfTime.Initialize(allocatePointers, allocateMemory);
            TimeCode.Initialize(allocatePointers, allocateMemory);
            // The bounds are 40 for the key and 80 for Name, the same values ToNative and
            // CreateDynamicType use; Details starts empty with maximum Int32.MaxValue.
            ParticipantRoleId.Initialize(40, allocateMemory);
            Name.Initialize(80, allocateMemory);
            Details.Initialize<BaseCodeValue, BaseCodeValueUnmanaged>(0, Int32.MaxValue, allocateMemory);
        }

        public void ToNative(ParticipantRole sample, bool keysOnly = false)
        {
            // A null key throws before anything is written.
            if (sample.ParticipantRoleId == null)
            {
                throw new ArgumentNullException("ParticipantRoleId", "Non-optional string ParticipantRoleId cannot be null.");
            }

            // The key goes in before the keysOnly check, so a key-only conversion never checks or
            // writes Name.
            ParticipantRoleId.ToNative(sample.ParticipantRoleId, 40);
            if (keysOnly)
            {
                return;
            }

            Source.ToNative(sample.Source, keysOnly);
            StfTime.ToNative(sample.StfTime, keysOnly);
            TimeCode.ToNative(sample.TimeCode, keysOnly);
            // This check runs after the key and the three nested members are written, so a null
            // Name leaves the struct partly filled.
            if (sample.Name == null)
            {
                throw new ArgumentNullException("Name", "Non-optional string Name cannot be null.");
            }

            Name.ToNative(sample.Name, 80);
            Details.ToNative<BaseCodeValue, BaseCodeValueUnmanaged>(sample.Details, false);
        }
    }

    internal class ParticipantRolePlugin : InterpretedTypePlugin<ParticipantRole, ParticipantRoleUnmanaged>
    {
        /// <summary>
        /// Built with isPublic false, which selects the internal factory and the internal nested
        /// types.
        /// </summary>
        internal ParticipantRolePlugin() : base("global::DradeZa.Feed.ServiceContract.ParticipantRole", true, CreateDynamicType(false))
        {
        }

        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory support = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            StructMember structMember_Source = new StructMember("Source", BaseSourceSupport.Instance.GetDynamicTypeInternal(isPublic), 0, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            StructMember structMember_StfTime = new StructMember("StfTime", StfTimeSupport.Instance.GetDynamicTypeInternal(isPublic), 1, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            StructMember structMember_TimeCode = new StructMember("TimeCode", QuamemexTimeCodeSupport.Instance.GetDynamicTypeInternal(isPublic), 2, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            StructMember structMember_ParticipantRoleId = new StructMember("ParticipantRoleId", factory.CreateString(40), 3, /* isPointer = */ false, /* isKey = */ true, /* isOptional = */ false);
            // Name is required and bounded to 80 characters.
            StructMember structMember_Name = new StructMember("Name", factory.CreateString(80), 4, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            // Details is a sequence of BaseCodeValue with a maximum of Int32.MaxValue.
            StructMember structMember_Details = new StructMember("Details", support.CreateSequenceWithAccessInfo(factory, BaseCodeValueSupport.Instance.GetDynamicTypeInternal(isPublic), Int32.MaxValue), 5, /* isPointer = */ false, /* isKey = */ false, /* isOptional = */ false);
            DynamicType dynamicType_ParticipantRole = support.CreateTypeWithAccessInfo<ParticipantRoleUnmanaged>(factory.BuildStruct().WithExtensibility(Omg.Types.ExtensibilityKind.Appendable).WithName("DradeZa::Feed::ServiceContract::ParticipantRole").AddMembers(new[] { structMember_Source,structMember_StfTime,structMember_TimeCode,structMember_ParticipantRoleId,structMember_Name,structMember_Details, }));
            return dynamicType_ParticipantRole;
        }
    }
}
