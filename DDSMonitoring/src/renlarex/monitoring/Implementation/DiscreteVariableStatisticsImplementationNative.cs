/*
 * Provides the unmanaged counterpart of DiscreteVariableStatistics and its plugin. The four fields
 * are copied one to one between the sample and the struct in both directions, and because there
 * are no pointers or strings, Destroy has nothing to do. The dynamic type is an appendable struct
 * of four members. minimum and maximum use the DiscreteVariable alias from
 * DiscreteVariableSupport, while mean and variance are plain doubles.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using DDS = Renlarex.Dds;

namespace renlarex.monitoring.Implementation {
    ///
    /// Unmanaged implementation of renlarex.monitoring.DiscreteVariableStatistics
    ///
    public struct DiscreteVariableStatisticsUnmanaged : INativeTopicType<DiscreteVariableStatistics> {

        /// <summary>
        /// The field order mean, minimum, maximum, variance matches member IDs 0 to 3 in
        /// CreateDynamicType.
        /// </summary>
        private double mean;
        private long minimum;
        private long maximum;
        private double variance;
        /// <summary>
        /// There is no heap memory, so both kinds of destroy do nothing.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
        }
        /// <summary>
        /// The allocation flags are ignored; all four values start at zero.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            mean = 0.0;
            minimum = 0;
            maximum = 0;
            variance = 0.0;
        }
        /// <summary>
        /// keysOnly is ignored and all four fields are copied every time.
        /// </summary>
        public void FromNative(DiscreteVariableStatistics sample, bool keysOnly = false) {
            sample.mean = mean;
            sample.minimum = minimum;
            sample.maximum = maximum;
            sample.variance = variance;
        }
        /// <summary>
        /// The reverse copy, also ignoring keysOnly.
        /// </summary>
        public void ToNative(DiscreteVariableStatistics sample, bool keysOnly = false) {
            mean = sample.mean;
            minimum = sample.minimum;
            maximum = sample.maximum;
            variance = sample.variance;
        }
    }
    ///
    /// Type-implementation glue class implementation of renlarex.monitoring.DiscreteVariableStatistics
    ///
    internal class DiscreteVariableStatisticsPlugin : InterpretedTypePlugin<DiscreteVariableStatistics, DiscreteVariableStatisticsUnmanaged> {
        internal DiscreteVariableStatisticsPlugin() : base("global::renlarex.monitoring.DiscreteVariableStatistics", false, CreateDynamicType(isPublic: false)) { }
        /// <summary>
        /// The factory and the alias lookup both use the same isPublic value.
        /// </summary>
        public static DynamicType CreateDynamicType(bool isPublic = true) {
            var factory = DDS.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // minimum and maximum are typed as the Int64 alias, which fits their long fields; all
            // flags are false, so no member is key-copied.
            StructMember[] members = new StructMember[] {
                new StructMember("mean", (DynamicType)factory
                    .GetPrimitiveType<Double>(), 0, false, false, false),
                new StructMember("minimum", DiscreteVariableSupport.Instance.GetDynamicTypeInternal(isPublic), 1, false, false, false),
                new StructMember("maximum", DiscreteVariableSupport.Instance.GetDynamicTypeInternal(isPublic), 2, false, false, false),
                new StructMember("variance", (DynamicType)factory
                    .GetPrimitiveType<Double>(), 3, false, false, false)};
            // Appendable extensibility is used here, unlike the mutable structs in the monitoring
            // extension files.
            return DDS.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeWithAccessInfo<DiscreteVariableStatisticsUnmanaged>(factory
                .BuildStruct()
                .WithExtensibility(Omg.Types.ExtensibilityKind.Appendable)
                .WithName("renlarex::monitoring::DiscreteVariableStatistics")
                .AddMembers(members));
        }
    }
}
