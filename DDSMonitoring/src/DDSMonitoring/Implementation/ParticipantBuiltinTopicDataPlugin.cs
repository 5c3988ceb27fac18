/*
 * Describes ParticipantBuiltinTopicData twice: as an unmanaged value struct for crossing into
 * native code, and as a dynamic type registered through a plugin. The unmanaged struct holds the
 * two members, key and user_data. Each of its lifecycle methods (Initialize, ToNative, FromNative,
 * Destroy) forwards to the same method on key and then on user_data. The plugin builds an
 * appendable struct with matching members and binds it to the unmanaged struct, using the
 * non-public nested types when it is constructed internally.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DDSMonitoring.Implementation
{
    public struct ParticipantBuiltinTopicDataUnmanaged
        : INativeTopicType<ParticipantBuiltinTopicData>
    {
        /// <summary>
        /// Field order mirrors the member order in CreateDynamicType: key first, then user_data.
        /// </summary>
        private BuiltinTopicKey_tUnmanaged key;
        private UserDataQosPolicyUnmanaged user_data;

        public void Destroy(bool optionalsOnly)
        {
            // A request to free only optionals releases nothing here, so key and user_data are
            // destroyed only on a full destroy.
            if (optionalsOnly)
            {
                return;
            }

            this.key.Destroy(optionalsOnly);
            this.user_data.Destroy(optionalsOnly);
        }

        public void FromNative(
            ParticipantBuiltinTopicData sample,
            bool keysOnly = false)
        {
            // keysOnly is not forwarded; both members are copied with false, so the whole sample
            // is transferred even for a key-only request.
            this.key.FromNative(
                sample.key,
                false);
            this.user_data.FromNative(
                sample.user_data,
                false);
        }

        public void Initialize(
            bool allocatePointers = true,
            bool allocateMemory = true)
        {
            // Both allocation flags pass straight through to each member.
            this.key.Initialize(allocatePointers, allocateMemory);
            this.user_data.Initialize(allocatePointers, allocateMemory);
        }

        public void ToNative(
            ParticipantBuiltinTopicData sample,
            bool keysOnly = false)
        {
            this.key.ToNative(
                sample.key,
                false);
            this.user_data.ToNative(
                sample.user_data,
                false);
        }
    }


    internal class ParticipantBuiltinTopicDataPlugin :
        InterpretedTypePlugin<
            ParticipantBuiltinTopicData,
            ParticipantBuiltinTopicDataUnmanaged>
    {
        internal ParticipantBuiltinTopicDataPlugin() :
            base(
                "global::DDSMonitoring.ParticipantBuiltinTopicData",
                false,
                CreateDynamicType(false))
        {
        }


        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            DynamicTypeFactory dynamicTypeFactory =
                ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory typeSupportFactory =
                ServiceEnvironment.Instance.Internal.TypeSupportFactory;

            StructMember[] members = new StructMember[] {
            new StructMember(
                "key",
                BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                0,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "user_data",
                UserDataQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic),
                1,
                false,
                false, /* IsKey */
                false)};


            // Appendable extensibility, with the key and user_data entries numbered 0 and 1 above.
            StructBuilder type =
                dynamicTypeFactory.
                BuildStruct().
                    WithExtensibility(
                        Omg.Types.ExtensibilityKind.APPENDABLE_EXTENSIBILITY).
                WithName("DDSMonitoring::ParticipantBuiltinTopicData").
                    AddMembers(members);

            return typeSupportFactory.CreateTypeWithAccessInfo<ParticipantBuiltinTopicDataUnmanaged>(type);
        }
    }
}
