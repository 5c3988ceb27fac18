/*
 * Holds a BaseScoring in native form and embeds two BaseScoreUnmanaged values by value for
 * LeadScore and RunScore. Each of its methods calls the nested method in step with its own ints
 * and strings. Nested calls pass keysOnly as false and forward allocatePointers, allocateMemory
 * and optionalsOnly unchanged.
 */
using System;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation {
    public struct BaseScoringUnmanaged : INativeTopicType<BaseScoring> {
        private int Lead;
        private BaseScoreUnmanaged LeadScore;
        private int LeadTime;
        private int ScoringRun;
        private BaseScoreUnmanaged RunScore;
        private NativeString RunTime;
        private NativeString TimeNoScore;

        public void Destroy(bool optionalsOnly) {
            // The nested scores are released before the early return. Because BaseScore has no
            // optional members, Destroy(true) frees nothing anywhere in this struct, while
            // Destroy(false) frees both nested scores and both strings.
            LeadScore.Destroy(optionalsOnly);
            RunScore.Destroy(optionalsOnly);
            if (optionalsOnly) {
                return;
            }
            this.RunTime.Destroy();
            this.TimeNoScore.Destroy();
        }

        public void FromNative(BaseScoring sample, bool keysOnly = false) {
            sample.Lead = this.Lead;
            // Writes into the BaseScore object that sample.LeadScore already holds.
            // BaseScoreUnmanaged.FromNative assigns its Home, so a null LeadScore would throw.
            this.LeadScore.FromNative(sample.LeadScore, false);
            sample.LeadTime = this.LeadTime;
            sample.ScoringRun = this.ScoringRun;
            this.RunScore.FromNative(sample.RunScore, false);
            sample.RunTime = this.RunTime.FromNative();
            sample.TimeNoScore = this.TimeNoScore.FromNative();
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true) {
            this.Lead = 0;
            this.LeadScore.Initialize(allocatePointers, allocateMemory);
            this.LeadTime = 0;
            this.ScoringRun = 0;
            this.RunScore.Initialize(allocatePointers, allocateMemory);
            this.RunTime.Initialize(12, allocateMemory);
            this.TimeNoScore.Initialize(12, allocateMemory);
        }

        public void ToNative(BaseScoring sample, bool keysOnly = false) {
            this.Lead = sample.Lead;
            // Reads the strings of sample.LeadScore, so a null Home or Away there throws from the
            // nested call before RunTime is checked.
            this.LeadScore.ToNative(sample.LeadScore, false);
            this.LeadTime = sample.LeadTime;
            this.ScoringRun = sample.ScoringRun;
            this.RunScore.ToNative(sample.RunScore, false);
            if (sample.RunTime == null) {
                throw new global::System.ArgumentNullException("RunTime", "Non-optional string RunTime cannot be null.");
            }
            this.RunTime.ToNative(sample.RunTime, 12);
            if (sample.TimeNoScore == null) {
                throw new global::System.ArgumentNullException("TimeNoScore", "Non-optional string TimeNoScore cannot be null.");
            }
            this.TimeNoScore.ToNative(sample.TimeNoScore, 12);
        }
    }
}
