/*
 * Native layout and conversion for BasePrevious, whose three strings are all required and whose
 * Details is a BaseExtension sequence. ToNative checks TournamentNodeId, WinnerLooserFlag and
 * Value for null in that order, throwing ArgumentNullException, and writes them with bounds 80, 3
 * and 20. Initialize sets up all four members, since none of them is optional.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
    using Renlarex.Dds.NativeInterface.TypePlugin;

    public struct BasePreviousUnmanaged : INativeTopicType<BasePrevious>
    {
        private NativeString TournamentNodeId;
        private NativeString WinnerLooserFlag;
        private NativeString Value;
        private NativeSeq Details;

        public void Initialize(bool allocatePointers = true,
        bool allocateMemory = true)
        {
            TournamentNodeId.Initialize(80,
            allocateMemory);

            // The bound of 3 here is the same number ToNative uses for this field.
            WinnerLooserFlag.Initialize(3,
            allocateMemory);

            Value.Initialize(20,
            allocateMemory);

            Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(0, int.MaxValue, allocateMemory);
        }

        public void FromNative(BasePrevious sample, bool keysOnly = false)
        {
            sample.TournamentNodeId = TournamentNodeId.FromNative();

            sample.WinnerLooserFlag = WinnerLooserFlag.FromNative();

            sample.Value = Value.FromNative();

            // The sample's existing Details collection is passed in rather than a new one being
            // assigned.
            Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }

        public void ToNative(BasePrevious sample, bool keysOnly = false)
        {
            if (sample.TournamentNodeId == null)
            {
                throw new System.ArgumentNullException("TournamentNodeId", "Non-optional string TournamentNodeId cannot be null.");
            }

            TournamentNodeId.ToNative(sample.TournamentNodeId, 80);

            if (sample.WinnerLooserFlag == null)
            {
                throw new System.ArgumentNullException("WinnerLooserFlag", "Non-optional string WinnerLooserFlag cannot be null.");
            }

            WinnerLooserFlag.ToNative(sample.WinnerLooserFlag, 3);

            if (sample.Value == null)
            {
                throw new System.ArgumentNullException("Value", "Non-optional string Value cannot be null.");
            }

            Value.ToNative(sample.Value, 20);

            Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }

        /// <summary>
        /// Only Details takes the flag; optionalsOnly true keeps all three strings, while false
        /// releases them as well.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {

            Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }

            TournamentNodeId.Destroy();

            WinnerLooserFlag.Destroy();

            Value.Destroy();
        }
    }
}
