/*
 * Converts a data-writer cache status sample between its managed form and a value struct of eight
 * Int64 counters, and builds the matching dynamic type definition. ToNative and FromNative copy
 * every field verbatim in opposite directions, and Initialize zeroes them. Destroy has nothing to
 * free because no field is a nested struct. The plugin constructor builds the definition with
 * isPublic false, listing the eight members in field order with ids 0 to 7.
 */
using System;
using Renlarex.Dds.Core.Allocation;
using Renlarex.Dds.NativeInterface;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.NativeInterface.Serialization;
using Native = Renlarex.Dds.NativeInterface;

namespace DDSMonitoring.Implementation {

    /// <summary>
    /// All eight fields are private Int64 values, so the four methods below are the only way to
    /// move data in or out.
    /// </summary>
    public struct DataWriterCacheStatusUnmanaged : INativeTopicType<DataWriterCacheStatus> {

        #region Fields
        #pragma warning disable 649

        /// <summary>
        /// sample_count_peak comes before sample_count here, but the instance groups put the
        /// current count before its peak. Member ids 0 and 1 follow this same order.
        /// </summary>
        private Int64 sample_count_peak;

        private Int64 sample_count;

        private Int64 alive_instance_count;

        private Int64 alive_instance_count_peak;

        private Int64 disposed_instance_count;

        private Int64 disposed_instance_count_peak;

        private Int64 unregistered_instance_count;

        private Int64 unregistered_instance_count_peak;

        #pragma warning restore 649
        #endregion

        #region Methods

        /// <summary>
        /// The body is empty because every field is a plain Int64, whatever optionalsOnly is.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
        }

        /// <summary>
        /// Copies all eight counters into the caller's managed sample. keysOnly is not consulted.
        /// </summary>
        public void FromNative(DataWriterCacheStatus sample, bool keysOnly = false) {
            sample.sample_count_peak = sample_count_peak;
            sample.sample_count = sample_count;
            sample.alive_instance_count = alive_instance_count;
            sample.alive_instance_count_peak = alive_instance_count_peak;
            sample.disposed_instance_count = disposed_instance_count;
            sample.disposed_instance_count_peak = disposed_instance_count_peak;
            sample.unregistered_instance_count = unregistered_instance_count;
            sample.unregistered_instance_count_peak = unregistered_instance_count_peak;
        }

        /// <summary>
        /// Sets every counter to 0. Both allocation flags are unused, since there is no nested
        /// struct to pass them to.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            sample_count_peak = default(Int64);
            sample_count = default(Int64);
            alive_instance_count = default(Int64);
            alive_instance_count_peak = default(Int64);
            disposed_instance_count = default(Int64);
            disposed_instance_count_peak = default(Int64);
            unregistered_instance_count = default(Int64);
            unregistered_instance_count_peak = default(Int64);
        }

        /// <summary>
        /// Overwrites all eight fields from the managed sample, with keysOnly ignored.
        /// </summary>
        public void ToNative(DataWriterCacheStatus sample, bool keysOnly = false) {
            sample_count_peak = sample.sample_count_peak;
            sample_count = sample.sample_count;
            alive_instance_count = sample.alive_instance_count;
            alive_instance_count_peak = sample.alive_instance_count_peak;
            disposed_instance_count = sample.disposed_instance_count;
            disposed_instance_count_peak = sample.disposed_instance_count_peak;
            unregistered_instance_count = sample.unregistered_instance_count;
            unregistered_instance_count_peak = sample.unregistered_instance_count_peak;
        }

        #endregion
    }

    internal class DataWriterCacheStatusPlugin : InterpretedTypePlugin<DataWriterCacheStatus, DataWriterCacheStatusUnmanaged> {

        #region Constructors

        /// <summary>
        /// The definition is built once, through the internal factory because isPublic is false.
        /// </summary>
        internal DataWriterCacheStatusPlugin() : base(
            "global::DDSMonitoring.DataWriterCacheStatus", false, CreateDynamicType(false)) {
        }

        #endregion

        new public static Renlarex.Types.Dynamic.DynamicType CreateDynamicType(bool isPublic = true) {
            var TypeFactory = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            var Support = Renlarex.Dds.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory;
            // The struct is extensible and named with the :: separator, unlike the dotted name
            // given to the base.
            var definition = TypeFactory.BuildStruct()
                    .WithExtensibility(Omg.Types.ExtensibilityKind.Extensible)
                    .WithName("DDSMonitoring::DataWriterCacheStatus");
            // The ids run from 0 to 7 and equal each member's position, in the same order as the
            // struct fields.
            Renlarex.Types.Dynamic.StructMember[] members = new Renlarex.Types.Dynamic.StructMember[] {
                new Renlarex.Types.Dynamic.StructMember("sample_count_peak", TypeFactory.GetPrimitiveType<Int64>(), 0, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("sample_count", TypeFactory.GetPrimitiveType<Int64>(), 1, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("alive_instance_count", TypeFactory.GetPrimitiveType<Int64>(), 2, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("alive_instance_count_peak", TypeFactory.GetPrimitiveType<Int64>(), 3, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("disposed_instance_count", TypeFactory.GetPrimitiveType<Int64>(), 4, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("disposed_instance_count_peak", TypeFactory.GetPrimitiveType<Int64>(), 5, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("unregistered_instance_count", TypeFactory.GetPrimitiveType<Int64>(), 6, false, false, false),
                new Renlarex.Types.Dynamic.StructMember("unregistered_instance_count_peak", TypeFactory.GetPrimitiveType<Int64>(), 7, false, false, false),
            };
            definition.AddMembers(members);
            // The definition is bound to DataWriterCacheStatusUnmanaged, and the resulting dynamic
            // type is returned.
            return Support.CreateTypeWithAccessInfo<DataWriterCacheStatusUnmanaged>(definition);
        }
    }

}
