/*
 * Holds a BaseScore as two native strings bounded at 10. BaseScoringUnmanaged also embeds it by
 * value and calls these methods for its LeadScore and RunScore.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation {
    public struct BaseScoreUnmanaged : INativeTopicType<BaseScore> {
        private NativeString Home;
        private NativeString Away;

        public void Destroy(bool optionalsOnly) {
            // Neither string is optional, so Destroy(true) frees nothing; this is what
            // BaseScoringUnmanaged gets when it forwards optionalsOnly.
            if (optionalsOnly) {
                return;
            }
            this.Home.Destroy();
            this.Away.Destroy();
        }

        public void FromNative(BaseScore sample, bool keysOnly = false) {
            sample.Home = this.Home.FromNative();
            sample.Away = this.Away.FromNative();
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            this.Home.Initialize(10, allocateMemory);
            this.Away.Initialize(10, allocateMemory);
        }

        public void ToNative(BaseScore sample, bool keysOnly = false) {
            // Home is checked and written before Away, so a null Away throws after Home's buffer
            // already holds the new text.
            if (sample.Home == null) {
                throw new global::System.ArgumentNullException("Home", "Non-optional string Home cannot be null.");
            }
            this.Home.ToNative(sample.Home, 10);
            if (sample.Away == null) {
                throw new global::System.ArgumentNullException("Away", "Non-optional string Away cannot be null.");
            }
            this.Away.ToNative(sample.Away, 10);
        }
    }
}
