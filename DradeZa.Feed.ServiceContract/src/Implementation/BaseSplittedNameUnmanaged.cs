/*
 * Holds a BaseSplittedName as three native strings bounded at 30. The two optional first-name
 * strings use the optional conversions and are freed on every Destroy. LastName is required,
 * initialized up front and freed only on a full destroy.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation {
    public struct BaseSplittedNameUnmanaged : INativeTopicType<BaseSplittedName> {
        private NativeString FirstName;
        private NativeString InitialFirstName;
        private NativeString LastName;

        public void Destroy(bool optionalsOnly) {
            FirstName.Destroy();
            InitialFirstName.Destroy();
            if (optionalsOnly) {
                return;
            }
            this.LastName.Destroy();
        }

        public void FromNative(BaseSplittedName sample, bool keysOnly = false) {
            sample.FirstName = FirstName.FromNativeOptional();
            sample.InitialFirstName = InitialFirstName.FromNativeOptional();
            sample.LastName = this.LastName.FromNative();
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            // Only LastName receives a buffer here; FirstName and InitialFirstName are left to
            // ToNativeOptional.
            this.LastName.Initialize(30, allocateMemory);
        }

        public void ToNative(BaseSplittedName sample, bool keysOnly = false) {
            // The optional names are written before the LastName check, so a null LastName throws
            // after both are already stored.
            FirstName.ToNativeOptional(sample.FirstName, 30);
            InitialFirstName.ToNativeOptional(sample.InitialFirstName, 30);
            if (sample.LastName == null) {
                throw new global::System.ArgumentNullException("LastName", "Non-optional string LastName cannot be null.");
            }
            this.LastName.ToNative(sample.LastName, 30);
        }
    }
}
