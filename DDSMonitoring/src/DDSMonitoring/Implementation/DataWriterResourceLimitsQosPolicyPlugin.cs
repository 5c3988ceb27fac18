/*
 * Describes the writer-side resource limits policy to the Renlarex type system, so the interpreted
 * plugin can map the managed DataWriterResourceLimitsQosPolicy onto
 * DataWriterResourceLimitsQosPolicyUnmanaged. The constructor builds the non-public description
 * once through CreateDynamicType. That method reads both factories from
 * ServiceEnvironment.Instance, lists 17 members and wraps them as an APPENDABLE struct.
 * DataWriterQosPlugin gets its writer_resource_limits description through
 * DataWriterResourceLimitsQosPolicySupport rather than by calling this class.
 */
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Builtin;
using Renlarex.Types.Dynamic;
using Dds = Renlarex.Dds.Core;

namespace DDSMonitoring.Implementation
{
    #pragma warning disable 1591

    /// <summary>
    /// Supplies the managed policy type and its native counterpart as the two type arguments of
    /// InterpretedTypePlugin.
    /// </summary>
    internal class DataWriterResourceLimitsQosPolicyPlugin :
        InterpretedTypePlugin<
            DataWriterResourceLimitsQosPolicy,
            DataWriterResourceLimitsQosPolicyUnmanaged>
    {
        /// <summary>
        /// Passes the C#-qualified type name and a description built with isPublic false, so the
        /// nested Support singletons and ServiceEnvironment are used when this plugin is
        /// constructed.
        /// </summary>
        internal DataWriterResourceLimitsQosPolicyPlugin() :
            base(
                "global::DDSMonitoring.DataWriterResourceLimitsQosPolicy",
                false,
                CreateDynamicType(false))
        {
        }
        /// <summary>
        /// Builds a new description on each call; isPublic selects the type factory and is
        /// forwarded to the two nested member types.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true)
        {
            // ServiceEnvironment.Instance must be available here, since both factories are read
            // from it before any member is built.
            DynamicTypeFactory typeFactory =
                Dds.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            TypeSupportFactory tsFactory =
                Dds.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // Twelve members are int, three are bool and two take their types from other Support
            // singletons. Ids run from 0 to 16 in array order, unlike DataWriterQos, and the size
            // 17 must match the initializer count for the array to compile.
            StructMember[] structMembers = new StructMember[17]{
                  new StructMember(
                      "initial_concurrent_blocking_threads",
                      typeFactory.GetPrimitiveType<int>(),
                      0,
                      false,
                      false,
                      false),
                  new StructMember(
                      "max_concurrent_blocking_threads",
                      typeFactory.GetPrimitiveType<int>(),
                      1,
                      false,
                      false,
                      false),
                  new StructMember(
                      "max_remote_reader_filters",
                      typeFactory.GetPrimitiveType<int>(),
                      2,
                      false,
                      false,
                      false),
                  new StructMember(
                      "initial_batches",
                      typeFactory.GetPrimitiveType<int>(),
                      3,
                      false,
                      false,
                      false),
                  new StructMember(
                      "max_batches",
                      typeFactory.GetPrimitiveType<int>(),
                      4,
                      false,
                      false,
                      false),
                  new StructMember(
                      "cookie_max_length",
                      typeFactory.GetPrimitiveType<int>(),
                      5,
                      false,
                      false,
                      false),
                  new StructMember(
                      "instance_replacement",
                      DataWriterResourceLimitsInstanceReplacementKindSupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      6,
                      false,
                      false,
                      false),
                  new StructMember(
                      "replace_empty_instances",
                      typeFactory.GetPrimitiveType<bool>(),
                      7,
                      false,
                      false,
                      false),
                  new StructMember(
                      "autoregister_instances",
                      typeFactory.GetPrimitiveType<bool>(),
                      8,
                      false,
                      false,
                      false),
                  new StructMember(
                      "initial_virtual_writers",
                      typeFactory.GetPrimitiveType<int>(),
                      9,
                      false,
                      false,
                      false),
                  new StructMember(
                      "max_virtual_writers",
                      typeFactory.GetPrimitiveType<int>(),
                      10,
                      false,
                      false,
                      false),
                  new StructMember(
                      "max_remote_readers",
                      typeFactory.GetPrimitiveType<int>(),
                      11,
                      false,
                      false,
                      false),
                  new StructMember(
                      "max_app_ack_remote_readers",
                      typeFactory.GetPrimitiveType<int>(),
                      12,
                      false,
                      false,
                      false),
                  new StructMember(
                      "initial_active_topic_queries",
                      typeFactory.GetPrimitiveType<int>(),
                      13,
                      false,
                      false,
                      false),
                  new StructMember(
                      "max_active_topic_queries",
                      typeFactory.GetPrimitiveType<int>(),
                      14,
                      false,
                      false,
                      false),
                  new StructMember(
                      "writer_loaned_sample_allocation",
                      AllocationSettings_tSupport.Instance.GetDynamicTypeInternal(
                          isPublic),
                      15,
                      false,
                      false,
                      false),
                  new StructMember(
                      "initialize_writer_loaned_sample",
                      typeFactory.GetPrimitiveType<bool>(),
                      16,
                      false,
                      false,
                      false)};
            // APPENDABLE, unlike the MUTABLE DataWriterQos, so under the XTypes extensibility
            // model members are matched by position. New members may be added only after
            // initialize_writer_loaned_sample; inserting or reordering members changes the layout
            // that peers expect.
            return tsFactory.CreateTypeWithAccessInfo<
                DataWriterResourceLimitsQosPolicyUnmanaged>(
                    typeFactory.BuildStruct()
                        .WithExtensibility(Omg.Types.ExtensibilityKind.APPENDABLE)
                        .WithName("DDSMonitoring::DataWriterResourceLimitsQosPolicy")
                        .AddMembers(structMembers));
        }
    }
    #pragma warning restore 1591
} //  namespace DDSMonitoring
