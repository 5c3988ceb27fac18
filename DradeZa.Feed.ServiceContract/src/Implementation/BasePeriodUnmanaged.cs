/*
 * Native layout and copy logic for BasePeriod, with one field per plugin member. Code is the only
 * key, so keysOnly reads and writes stop right after it. Score is a required nested struct held by
 * value, which hands Initialize, conversion and Destroy on to BaseScoreUnmanaged, while the
 * optional TotalScore sits in a managed-optional wrapper.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
    using Renlarex.Dds.NativeInterface.TypePlugin;

    public struct BasePeriodUnmanaged : INativeTopicType<BasePeriod>
    {
        private NativeString Code;
        private BaseScoreUnmanaged Score;
        private NativeManagedOptional TotalScore;
        private NativeString Duration;
        /// <summary>
        /// IsCurrent is kept as a byte: Convert.ToByte stores true as 1 and false as 0, and
        /// Convert.ToBoolean turns any nonzero byte, such as 2, back into true.
        /// </summary>
        private byte IsCurrent;
        private NativeString Winner;
        private NativeSeq Details;

        public void Initialize(bool allocatePointers = true,
        bool allocateMemory = true)
        {
            Code.Initialize(10,
            allocateMemory);

            // The nested struct is the only member here that receives allocatePointers.
            Score.Initialize(allocatePointers,
            allocateMemory);

            IsCurrent = 0;
            Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(0, int.MaxValue, allocateMemory);
        }

        public void FromNative(BasePeriod sample, bool keysOnly = false)
        {
            sample.Code = Code.FromNative();

            if (keysOnly)
            {
                return;
            }

            Score.FromNative(sample.Score, keysOnly);

            {
                BaseScore out_TotalScore;
                TotalScore.FromNative<BaseScore, BaseScoreUnmanaged>(out out_TotalScore);
                sample.TotalScore = out_TotalScore;
            }

            sample.Duration = Duration.FromNativeOptional();

            sample.IsCurrent = System.Convert.ToBoolean(IsCurrent);

            sample.Winner = Winner.FromNativeOptional();

            Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }

        public void ToNative(BasePeriod sample, bool keysOnly = false)
        {
            if (sample.Code == null)
            {
                throw new System.ArgumentNullException("Code", "Non-optional string Code cannot be null.");
            }

            Code.ToNative(sample.Code, 10);

            if (keysOnly)
            {
                return;
            }

            Score.ToNative(sample.Score, keysOnly);

            TotalScore.ToNative<BaseScore, BaseScoreUnmanaged>(sample.TotalScore);

            Duration.ToNativeOptional(sample.Duration, 10);

            IsCurrent = System.Convert.ToByte(sample.IsCurrent);

            Winner.ToNativeOptional(sample.Winner, 3);

            Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }

        public void Destroy(bool optionalsOnly)
        {

            // Score and Details receive the flag and decide for themselves what to free; Code, the
            // required string, is released only on a full destroy.
            Score.Destroy(optionalsOnly);

            TotalScore.Destroy<BaseScore, BaseScoreUnmanaged>(optionalsOnly);

            Duration.Destroy();

            Winner.Destroy();

            Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }

            Code.Destroy();
        }
    }
}
