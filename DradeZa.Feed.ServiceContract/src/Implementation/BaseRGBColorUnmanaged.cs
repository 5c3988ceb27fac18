/*
 * Holds one BaseRGBColor in native form. ToNative copies the three ints and writes Name into a
 * buffer bounded at 40, FromNative copies them back into an existing sample, and Destroy frees the
 * Name buffer.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation {
    public struct BaseRGBColorUnmanaged : INativeTopicType<BaseRGBColor> {
        private int R;
        private int G;
        private int B;
        private NativeString Name;

        public void Destroy(bool optionalsOnly) {
            // There are no optional members, so a request to free only optionals returns at once;
            // the ints never need freeing.
            if (optionalsOnly) {
                return;
            }
            this.Name.Destroy();
        }

        public void FromNative(BaseRGBColor sample, bool keysOnly = false) {
            sample.R = this.R;
            sample.G = this.G;
            sample.B = this.B;
            sample.Name = this.Name.FromNative();
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            this.R = 0;
            this.G = 0;
            this.B = 0;
            this.Name.Initialize(40, allocateMemory);
        }

        public void ToNative(BaseRGBColor sample, bool keysOnly = false) {
            this.R = sample.R;
            this.G = sample.G;
            this.B = sample.B;
            // R, G and B are already written when this throws.
            if (sample.Name == null) {
                throw new global::System.ArgumentNullException("Name", "Non-optional string Name cannot be null.");
            }
            this.Name.ToNative(sample.Name, 40);
        }
    }
}
