/*
 * Holds a BaseSource as an int Id and two native strings bounded at 5. FromNative and ToNative
 * both copy Id first and stop there when keysOnly is set, so key-only transfers never touch or
 * check the strings.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation {
    public struct BaseSourceUnmanaged : INativeTopicType<BaseSource> {
        private int Id;
        private NativeString DisciplineCode;
        private NativeString VenueCode;

        public void Destroy(bool optionalsOnly) {
            // No member is optional, so Destroy(true) frees nothing, and the int Id never needs
            // freeing.
            if (optionalsOnly) {
                return;
            }
            this.DisciplineCode.Destroy();
            this.VenueCode.Destroy();
        }

        public void FromNative(BaseSource sample, bool keysOnly = false) {
            sample.Id = this.Id;
            if (keysOnly) {
                return;
            }
            sample.DisciplineCode = this.DisciplineCode.FromNative();
            sample.VenueCode = this.VenueCode.FromNative();
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            this.Id = 0;
            this.DisciplineCode.Initialize(5, allocateMemory);
            this.VenueCode.Initialize(5, allocateMemory);
        }

        public void ToNative(BaseSource sample, bool keysOnly = false) {
            this.Id = sample.Id;
            // In keys-only mode a null DisciplineCode or VenueCode is accepted, because the null
            // checks below are skipped.
            if (keysOnly) {
                return;
            }
            // DisciplineCode is written before VenueCode is checked, so a null VenueCode throws
            // with DisciplineCode already set.
            if (sample.DisciplineCode == null) {
                throw new global::System.ArgumentNullException("DisciplineCode", "Non-optional string DisciplineCode cannot be null.");
            }
            this.DisciplineCode.ToNative(sample.DisciplineCode, 5);
            if (sample.VenueCode == null) {
                throw new global::System.ArgumentNullException("VenueCode", "Non-optional string VenueCode cannot be null.");
            }
            this.VenueCode.ToNative(sample.VenueCode, 5);
        }
    }
}
