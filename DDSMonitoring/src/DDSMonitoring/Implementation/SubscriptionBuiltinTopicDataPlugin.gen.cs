/*
 * Builds the Renlarex dynamic type for subscription builtin-topic data and hands it to the
 * interpreted plugin, which uses it to convert between the managed SubscriptionBuiltinTopicData
 * and SubscriptionBuiltinTopicDataUnmanaged. The constructor calls CreateDynamicType(false). That
 * method takes a type factory and a type-support factory from
 * ServiceEnvironment.Instance.Internal, gathers 20 members (two keys, two bounded strings and
 * QoS-policy types from their Support singletons), and binds the finished struct to the unmanaged
 * layout. ServiceEnvironment.Instance is therefore accessed as soon as the plugin is constructed.
 */
namespace DDSMonitoring.Implementation
{
    /// <summary>
    /// The two generic arguments pair the managed sample class with its unmanaged struct, and
    /// CreateTypeWithAccessInfo below is bound to that same unmanaged struct, so the two must
    /// change together.
    /// </summary>
    internal class SubscriptionBuiltinTopicDataPlugin : Renlarex.Dds.NativeInterface.TypePlugin.InterpretedTypePlugin<SubscriptionBuiltinTopicData, SubscriptionBuiltinTopicDataUnmanaged>
    {
        /// <summary>
        /// Passes false as isPublic, so the type factory and every nested member type are all
        /// requested with that one flag.
        /// </summary>
        internal SubscriptionBuiltinTopicDataPlugin() : base("global::DDSMonitoring.SubscriptionBuiltinTopicData", false, CreateDynamicType(false)) { }

        /// <summary>
        /// isPublic defaults to true for other callers. It is forwarded to GetTypeFactory and to
        /// each nested Support's GetDynamicTypeInternal, so the struct and its members always share
        /// one setting.
        /// </summary>
        public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic=true)
        {
            Renlarex.Types.Dynamic.DynamicTypeFactory factory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            Renlarex.Dds.NativeInterface.TypePlugin.TypeSupportFactory typeSupportFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The third StructMember argument is an explicit member id, not the array index. The
            // last two entries show the difference: data_representation comes first in the array
            // but gets id 19, and data_tags gets id 18. When editing, keep each id with its
            // member. topic_name and type_name are bounded strings whose limit comes from
            // BUILTIN_TOPIC_DATA_STRING_MAX_LENGTH, which is 255.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[] {
                new Renlarex.Types.Dynamic.StructMember("key", global::DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("participant_key", global::DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("topic_name", factory.CreateString(global::DDSMonitoring.BUILTIN_TOPIC_DATA_STRING_MAX_LENGTH.Value), 2, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("type_name", factory.CreateString(global::DDSMonitoring.BUILTIN_TOPIC_DATA_STRING_MAX_LENGTH.Value), 3, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("durability", global::DDSMonitoring.DurabilityQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 4, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("deadline", global::DDSMonitoring.DeadlineQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 5, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("latency_budget", global::DDSMonitoring.LatencyBudgetQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 6, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("liveliness", global::DDSMonitoring.LivelinessQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 7, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("reliability", global::DDSMonitoring.ReliabilityQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 8, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("ownership", global::DDSMonitoring.OwnershipQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 9, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("destination_order", global::DDSMonitoring.DestinationOrderQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 10, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("user_data", global::DDSMonitoring.UserDataQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 11, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("time_based_filter", global::DDSMonitoring.TimeBasedFilterQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 12, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("presentation", global::DDSMonitoring.PresentationQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 13, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("partition", global::DDSMonitoring.PartitionQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 14, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("topic_data", global::DDSMonitoring.TopicDataQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 15, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("group_data", global::DDSMonitoring.GroupDataQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 16, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("type_consistency", global::DDSMonitoring.TypeConsistencyEnforcementQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 17, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("data_representation", global::DDSMonitoring.DataRepresentationQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 19, false, false, false), 
                new Renlarex.Types.Dynamic.StructMember("data_tags", global::DDSMonitoring.DataTagQosPolicySupport.Instance.GetDynamicTypeInternal(isPublic), 18, false, false, false), 
            };
            // This struct is declared Mutable, whereas the SampleInfo type is declared Extensible.
            // Its name uses the "DDSMonitoring::" form, not the "global::" string given to the
            // base constructor.
            return typeSupportFactory.CreateTypeWithAccessInfo<global::DDSMonitoring.Implementation.SubscriptionBuiltinTopicDataUnmanaged>(factory.BuildStruct()
                .WithExtensibility(global::Omg.Types.ExtensibilityKind.Mutable)
                .WithName("DDSMonitoring::SubscriptionBuiltinTopicData")
                .AddMembers(members));
        }

    }
}
