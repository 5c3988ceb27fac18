/*
 * Maps TopicEntityStatistics samples between managed objects and an unmanaged struct, and
 * describes the type as a mutable struct of nine members with IDs 0 to 8, declared in the same
 * order as the struct's fields. Nested fields delegate to their own unmanaged structs, including
 * InconsistentTopicStatusStatisticsUnmanaged from the extensions file. The two name strings use a
 * bound of 256 in Initialize, in ToNative and in the dynamic type. When keysOnly is true, only
 * topic_key and period are copied, and these are the two members flagged in CreateDynamicType.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using DDS = Renlarex.Dds;

namespace renlarex.dds.monitoring.Implementation {
    ///
    /// Unmanaged implementation of renlarex.dds.monitoring.TopicEntityStatistics
    ///
    public struct TopicEntityStatisticsUnmanaged : INativeTopicType<TopicEntityStatistics> {

        /// <summary>
        /// topic_key and period come first because FromNative and ToNative copy them before the
        /// keysOnly early return; the dynamic type marks exactly these two with its second flag set
        /// to true.
        /// </summary>
        private DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged topic_key;
        private DDSMonitoring.Implementation.Duration_tUnmanaged period;
        private DDSMonitoring.Implementation.BuiltinTopicKey_tUnmanaged participant_key;
        /// <summary>
        /// Both strings are bounded at 256 in Initialize, ToNative and CreateString, so all three
        /// places must be changed together.
        /// </summary>
        private NativeString topic_name;
        private NativeString type_name;
        private int domain_id;
        private uint host_id;
        private uint process_id;
        private InconsistentTopicStatusStatisticsUnmanaged inconsistent_topic_status;
        public void Destroy(bool optionalsOnly) {
            // There are no optional members, so optionalsOnly true leaves every buffer in place.
            if (optionalsOnly) {
                return;
            }
            topic_key.Destroy(optionalsOnly);
            period.Destroy(optionalsOnly);
            participant_key.Destroy(optionalsOnly);
            // NativeString.Destroy takes no flag, and the string buffers are released only on a
            // full destroy.
            topic_name.Destroy();
            type_name.Destroy();
            inconsistent_topic_status.Destroy(optionalsOnly);
        }
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            topic_key.Initialize(allocatePointers, allocateMemory);
            period.Initialize(allocatePointers, allocateMemory);
            participant_key.Initialize(allocatePointers, allocateMemory);
            // The capacity 256 matches the CreateString(256u) bound given for member IDs 3 and 4.
            topic_name.Initialize(256, allocateMemory);
            type_name.Initialize(256, allocateMemory);
            // The primitives are simply zeroed; the allocation flags do not affect them.
            domain_id = 0;
            host_id = 0;
            process_id = 0;
            inconsistent_topic_status.Initialize(allocatePointers, allocateMemory);
        }
        public void FromNative(TopicEntityStatistics sample, bool keysOnly = false) {
            topic_key.FromNative(sample.topic_key, keysOnly);
            period.FromNative(sample.period, keysOnly);
            // On a key-only read, only topic_key and period reach the sample, and every other
            // field of the sample keeps its previous value; for example, sample.topic_name is left
            // unchanged.
            if (keysOnly) {
                return;
            }
            // keysOnly is always false from here on, because the true case has already returned.
            participant_key.FromNative(sample.participant_key, keysOnly);
            // The managed string read from the native buffer replaces sample.topic_name.
            sample.topic_name = topic_name.FromNative();
            sample.type_name = type_name.FromNative();
            sample.domain_id = domain_id;
            sample.host_id = host_id;
            sample.process_id = process_id;
            inconsistent_topic_status.FromNative(sample.inconsistent_topic_status, keysOnly);
        }
        public void ToNative(TopicEntityStatistics sample, bool keysOnly = false) {
            topic_key.ToNative(sample.topic_key, keysOnly);
            period.ToNative(sample.period, keysOnly);
            // The same keysOnly cut-off as in FromNative, so a key-only write fills only topic_key
            // and period.
            if (keysOnly) {
                return;
            }
            participant_key.ToNative(sample.participant_key, keysOnly);
            // A null name throws ArgumentNullException. By then topic_key, period and
            // participant_key have already been written, so the native struct is left partly
            // updated.
            if (sample.topic_name == null) {
                throw new ArgumentNullException("topic_name", "Non-optional string topic_name cannot be null.");
            }
            topic_name.ToNative(sample.topic_name, 256);
            if (sample.type_name == null) {
                throw new ArgumentNullException("type_name", "Non-optional string type_name cannot be null.");
            }
            type_name.ToNative(sample.type_name, 256);
            domain_id = sample.domain_id;
            host_id = sample.host_id;
            process_id = sample.process_id;
            // keysOnly is false at this point, so the nested statistics are always copied in full.
            inconsistent_topic_status.ToNative(sample.inconsistent_topic_status, keysOnly);
        }
    }
    ///
    /// Type-implementation glue class implementation of renlarex.dds.monitoring.TopicEntityStatistics
    ///
    internal class TopicEntityStatisticsPlugin : InterpretedTypePlugin<TopicEntityStatistics, TopicEntityStatisticsUnmanaged> {
        /// <summary>
        /// The second base argument is true here, while the other plugins in these files pass
        /// false; this is the only type here that has members with the key-copy flag set.
        /// </summary>
        internal TopicEntityStatisticsPlugin() : base("global::renlarex.dds.monitoring.TopicEntityStatistics", true, CreateDynamicType(isPublic: false)) { }
        public static DynamicType CreateDynamicType(bool isPublic = true) {
            var factory = DDS.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // The member IDs 0 to 8 follow the field order of TopicEntityStatisticsUnmanaged, and
            // the second flag is true only for topic_key and period.
            StructMember[] members = new StructMember[] {
                new StructMember("topic_key", DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, true, false),
                new StructMember("period", DDSMonitoring.Duration_tSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, true, false),
                new StructMember("participant_key", DDSMonitoring.BuiltinTopicKey_tSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
                new StructMember("topic_name", (DynamicType)factory
                    .CreateString(256u), 3, false, false, false),
                new StructMember("type_name", (DynamicType)factory
                    .CreateString(256u), 4, false, false, false),
                new StructMember("domain_id", (DynamicType)factory
                    .GetPrimitiveType<Int32>(), 5, false, false, false),
                new StructMember("host_id", (DynamicType)factory
                    .GetPrimitiveType<UInt32>(), 6, false, false, false),
                new StructMember("process_id", (DynamicType)factory
                    .GetPrimitiveType<UInt32>(), 7, false, false, false),
                new StructMember("inconsistent_topic_status", InconsistentTopicStatusStatisticsSupport.Instance.GetDynamicTypeInternal(isPublic), 8, false, false, false)};
            // The struct is mutable and is registered under the scoped name with "::" separators,
            // as the other struct types here are.
            return DDS.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeWithAccessInfo<TopicEntityStatisticsUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                .WithName("renlarex::dds::monitoring::TopicEntityStatistics")
                .AddMembers(members));
        }
    }
}
