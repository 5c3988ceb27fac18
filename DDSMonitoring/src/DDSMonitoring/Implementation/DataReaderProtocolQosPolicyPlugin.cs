/*
 * Builds the runtime type description for DataReaderProtocolQosPolicy and registers it through a
 * type plugin, so the interpreted type machinery can handle the reader protocol settings. The
 * plugin constructor calls CreateDynamicType with false. That selects the non-public type factory
 * and the non-public forms of the nested GUID_t and RtpsReliableReaderProtocol_t types, while
 * outside callers get the public forms by default. CreateDynamicType lists nine members, builds a
 * mutable struct from them and binds it to DataReaderProtocolQosPolicyUnmanaged.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DDSMonitoring.Implementation
{
    internal class DataReaderProtocolQosPolicyPlugin :
        InterpretedTypePlugin<
            DataReaderProtocolQosPolicy,
            DataReaderProtocolQosPolicyUnmanaged>
    {
        /// <summary>
        /// Registers under the CLR-style name with a global:: prefix, while the dynamic type itself
        /// is named with the IDL-style DDSMonitoring:: scope.
        /// </summary>
        internal DataReaderProtocolQosPolicyPlugin() :
            base(
                "global::DDSMonitoring.DataReaderProtocolQosPolicy",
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

            // Members are numbered 0 through 8 by their third argument, in array order, and none
            // is marked as a key. Two of them are nested structures taken from their own support
            // singletons, and the other seven are primitives: one uint and six bool.
            StructMember[] members = new StructMember[] {
            new StructMember(
                "virtual_guid",
                GUID_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                0,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "rtps_object_id",
                dynamicTypeFactory.GetPrimitiveType<uint>(),
                1,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "expects_inline_qos",
                dynamicTypeFactory.GetPrimitiveType<bool>(),
                2,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "disable_positive_acks",
                dynamicTypeFactory.GetPrimitiveType<bool>(),
                3,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "propagate_dispose_of_unregistered_instances",
                dynamicTypeFactory.GetPrimitiveType<bool>(),
                4,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "rtps_reliable_reader",
                RtpsReliableReaderProtocol_tSupport.Instance.GetDynamicTypeInternal(isPublic),
                5,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "vendor_specific_entity",
                dynamicTypeFactory.GetPrimitiveType<bool>(),
                6,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "propagate_unregister_of_disposed_instances",
                dynamicTypeFactory.GetPrimitiveType<bool>(),
                7,
                false,
                false, /* IsKey */
                false),
            new StructMember(
                "meta_entity",
                dynamicTypeFactory.GetPrimitiveType<bool>(),
                8,
                false,
                false, /* IsKey */
                false)};


            // Mutable extensibility is set before the name and members are added.
            StructBuilder type =
                dynamicTypeFactory.
                BuildStruct().
                    WithExtensibility(
                        Omg.Types.ExtensibilityKind.MUTABLE_EXTENSIBILITY).
                WithName("DDSMonitoring::DataReaderProtocolQosPolicy").
                    AddMembers(members);

            // Binds the built struct to the unmanaged layout type and returns the DynamicType that
            // the plugin constructor hands to its base.
            return typeSupportFactory.CreateTypeWithAccessInfo<DataReaderProtocolQosPolicyUnmanaged>(type);
        }
    }
}
