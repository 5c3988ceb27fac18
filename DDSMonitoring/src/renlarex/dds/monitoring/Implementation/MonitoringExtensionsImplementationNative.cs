/*
 * Converts InconsistentTopicStatusStatistics samples to and from an unmanaged layout, and builds
 * the dynamic type that describes that layout. The unmanaged struct holds one nested status field
 * and passes Initialize, Destroy, FromNative and ToNative on to it. The plugin hands this struct,
 * plus a dynamic type built with isPublic false, to InterpretedTypePlugin. The type is a mutable
 * struct with one member, "status", whose type comes from InconsistentTopicStatusSupport.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using DDS = Renlarex.Dds;

namespace renlarex.dds.monitoring.Implementation {
    ///
    /// Unmanaged implementation of renlarex.dds.monitoring.InconsistentTopicStatusStatistics
    ///
    public struct InconsistentTopicStatusStatisticsUnmanaged : INativeTopicType<InconsistentTopicStatusStatistics> {

        private DDSMonitoring.Implementation.InconsistentTopicStatusUnmanaged status;
        /// <summary>
        /// The struct has no optional members, so a call with optionalsOnly true frees nothing and
        /// returns at once.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
            if (optionalsOnly) {
                return;
            }
            status.Destroy(optionalsOnly);
        }
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            status.Initialize(allocatePointers, allocateMemory);
        }
        public void FromNative(InconsistentTopicStatusStatistics sample, bool keysOnly = false) {
            // keysOnly is ignored here and false is always passed on, so the whole nested status
            // is copied into sample.status in every case.
            status.FromNative(sample.status, false);
        }
        public void ToNative(InconsistentTopicStatusStatistics sample, bool keysOnly = false) {
            // This is the reverse copy: sample.status is written into the unmanaged field, again
            // with keysOnly forced to false.
            status.ToNative(sample.status, false);
        }
    }
    ///
    /// Type-implementation glue class implementation of renlarex.dds.monitoring.InconsistentTopicStatusStatistics
    ///
    internal class InconsistentTopicStatusStatisticsPlugin : InterpretedTypePlugin<InconsistentTopicStatusStatistics, InconsistentTopicStatusStatisticsUnmanaged> {
        internal InconsistentTopicStatusStatisticsPlugin() : base("global::renlarex.dds.monitoring.InconsistentTopicStatusStatistics", false, CreateDynamicType(isPublic: false)) { }
        public static DynamicType CreateDynamicType(bool isPublic = true) {
            var factory = DDS.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // The single member has ID 0, and all three flags are false, including the second flag
            // that TopicEntityStatisticsPlugin sets only on its key-copied members.
            StructMember[] members = new StructMember[] {
                new StructMember("status", DDSMonitoring.InconsistentTopicStatusSupport.Instance.GetDynamicTypeInternal(isPublic), 0, false, false, false)
            };
            return DDS.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeWithAccessInfo<InconsistentTopicStatusStatisticsUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Mutable)
                .WithName("renlarex::dds::monitoring::InconsistentTopicStatusStatistics")
                .AddMembers(members));
        }
    }
}
