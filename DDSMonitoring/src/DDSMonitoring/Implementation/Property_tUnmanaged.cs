/*
 * Mirrors a property sample (name, value and propagate flag) in a value type, converting it to and
 * from the managed sample with bounded strings.
 */
namespace DDSMonitoring.Implementation {
    public struct Property_tUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<DDSMonitoring.Property_t> {
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString name;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString value;
        private System.Byte propagate;
        /// <summary>
        /// Only the two strings hold anything to release, since propagate is a plain byte;
        /// optionalsOnly true skips the strings too.
        /// </summary>
        public void Destroy(System.Boolean optionalsOnly)
        {
            if (optionalsOnly)
                return;

            this.name.Destroy();
            this.value.Destroy();
        }

        public void FromNative(DDSMonitoring.Property_t sample, System.Boolean keysOnly = false)
        {
            sample.name = this.name.FromNative();
            sample.value = this.value.FromNative();
            sample.propagate = System.Convert.ToBoolean((System.Byte)this.propagate);
        }

        public void Initialize(System.Boolean allocatePointers = true, System.Boolean allocateMemory = true)
        {
            // The bounds 127 and 511 match the limits that ToNative passes for each string.
            this.name.Initialize(127, allocateMemory);
            this.value.Initialize(511, allocateMemory);
            this.propagate = 0;
        }

        public void ToNative(DDSMonitoring.Property_t sample, System.Boolean keysOnly = false)
        {
            // Both strings are required, so a null throws ArgumentNullException. A null value is
            // found only after name has already been converted.
            if (sample.name == null) {
                throw new System.ArgumentNullException("name", "Non-optional string name cannot be null.");
            }
            this.name.ToNative(sample.name, 127);
            if (sample.value == null) {
                throw new System.ArgumentNullException("value", "Non-optional string value cannot be null.");
            }
            this.value.ToNative(sample.value, 511);
            this.propagate = System.Convert.ToByte((System.Boolean)sample.propagate);
        }

    }


}
