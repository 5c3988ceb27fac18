/*
 * Carries a BaseRunningTime as four native strings. Time is required and throws on null in
 * ToNative, while the other three go through the optional string calls. Destroy releases the
 * optional strings on every call and releases Time only on a full destroy.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation {
    public struct BaseRunningTimeUnmanaged : INativeTopicType<BaseRunningTime> {
        private NativeString Time;
        private NativeString RealTime;
        private NativeString ReferenceIntermediate;
        private NativeString GapTime;

        public void Destroy(bool optionalsOnly) {
            RealTime.Destroy();
            ReferenceIntermediate.Destroy();
            GapTime.Destroy();
            // Example: Destroy(true) frees RealTime, ReferenceIntermediate and GapTime but keeps
            // Time; Destroy(false) frees all four.
            if (optionalsOnly) {
                return;
            }
            this.Time.Destroy();
        }

        public void FromNative(BaseRunningTime sample, bool keysOnly = false) {
            sample.Time = this.Time.FromNative();
            sample.RealTime = RealTime.FromNativeOptional();
            sample.ReferenceIntermediate = ReferenceIntermediate.FromNativeOptional();
            sample.GapTime = GapTime.FromNativeOptional();
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            // Only Time gets a 12-character buffer here; the optional strings are left untouched
            // and are written by ToNativeOptional.
            this.Time.Initialize(12, allocateMemory);
        }

        public void ToNative(BaseRunningTime sample, bool keysOnly = false) {
            if (sample.Time == null) {
                throw new global::System.ArgumentNullException("Time", "Non-optional string Time cannot be null.");
            }
            this.Time.ToNative(sample.Time, 12);
            RealTime.ToNativeOptional(sample.RealTime, 12);
            ReferenceIntermediate.ToNativeOptional(sample.ReferenceIntermediate, 10);
            GapTime.ToNativeOptional(sample.GapTime, 10);
        }
    }
}
