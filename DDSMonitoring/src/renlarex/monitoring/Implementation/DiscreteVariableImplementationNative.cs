/*
 * Provides the unmanaged counterpart of DiscreteVariable, a single long copied directly in both
 * directions, and the plugin that registers the type as an alias named "DiscreteVariable" over
 * Int64.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using DDS = Renlarex.Dds;

namespace renlarex.monitoring.Implementation {
    ///
    /// Unmanaged implementation of renlarex.monitoring.DiscreteVariable
    ///
    public struct DiscreteVariableUnmanaged : INativeTopicType<DiscreteVariable> {

        private long Value;
        /// <summary>
        /// There are no pointers or strings, so there is nothing to free.
        /// </summary>
        public void Destroy(bool optionalsOnly) {
        }
        /// <summary>
        /// The allocation flags have no effect; Value is just reset to 0.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            Value = 0;
        }
        /// <summary>
        /// keysOnly is ignored because the alias has no key members.
        /// </summary>
        public void FromNative(DiscreteVariable sample, bool keysOnly = false) {
            sample.Value = Value;
        }
        public void ToNative(DiscreteVariable sample, bool keysOnly = false) {
            Value = sample.Value;
        }
    }
    ///
    /// Type-implementation glue class implementation of renlarex.monitoring.DiscreteVariable
    ///
    internal class DiscreteVariablePlugin : InterpretedTypePlugin<DiscreteVariable, DiscreteVariableUnmanaged> {
        internal DiscreteVariablePlugin() : base("global::renlarex.monitoring.DiscreteVariable", false, CreateDynamicType(isPublic: false)) { }
        public static DynamicType CreateDynamicType(bool isPublic = true) {
            var factory = DDS.Core.ServiceEnvironment.Instance.Internal.GetTypeFactory(isPublic);
            // The alias is built with the factory chosen by isPublic, and its final argument is
            // false.
            return DDS.Core.ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateAliasWithAccessInfo<DiscreteVariableUnmanaged>(
                factory, "DiscreteVariable", (DynamicType)factory.GetPrimitiveType<Int64>(), false);
        }
    }
}
