/*
 * Native layout and conversion for BasePool, with one field per plugin member in id order.
 * ToNative throws on a null Type and writes every string with bound 10, and FromNative reads them
 * back; both return right after Type when keysOnly is set. Initialize prepares only Type and the
 * Details sequence. Destroy frees the optional members and Details before releasing Type on a full
 * destroy.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
    using Renlarex.Dds.NativeInterface.TypePlugin;

    public struct BasePoolUnmanaged : INativeTopicType<BasePool>
    {
        private NativeString Type;
        private NativeString Won;
        private NativeString Lost;
        private NativeString Tied;
        private NativeString Played;
        private NativeString For;
        private NativeString Against;
        private NativeString Difference;
        private NativeString Ratio;
        private NativeString Average;
        /// <summary>
        /// Rank is an optional int, so it sits in an unmanaged-optional wrapper rather than a plain
        /// int field.
        /// </summary>
        private NativeUnmanagedOptional Rank;
        private NativeSeq Details;

        public void Initialize(bool allocatePointers = true,
        bool allocateMemory = true)
        {
            Type.Initialize(10,
            allocateMemory);

            Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(0, int.MaxValue, allocateMemory);
        }

        public void FromNative(BasePool sample, bool keysOnly = false)
        {
            sample.Type = Type.FromNative();

            // Type is the only key member, so a keys-only read leaves all the statistics in the
            // sample unchanged.
            if (keysOnly)
            {
                return;
            }

            sample.Won = Won.FromNativeOptional();

            sample.Lost = Lost.FromNativeOptional();

            sample.Tied = Tied.FromNativeOptional();

            sample.Played = Played.FromNativeOptional();

            sample.For = For.FromNativeOptional();

            sample.Against = Against.FromNativeOptional();

            sample.Difference = Difference.FromNativeOptional();

            sample.Ratio = Ratio.FromNativeOptional();

            sample.Average = Average.FromNativeOptional();

            sample.Rank = Rank.FromNative<int>();

            Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }

        public void ToNative(BasePool sample, bool keysOnly = false)
        {
            if (sample.Type == null)
            {
                throw new System.ArgumentNullException("Type", "Non-optional string Type cannot be null.");
            }

            Type.ToNative(sample.Type, 10);

            if (keysOnly)
            {
                return;
            }

            // Each statistic is optional and so has no null check; the bound 10 matches
            // CreateString(10u) in the plugin.
            Won.ToNativeOptional(sample.Won, 10);

            Lost.ToNativeOptional(sample.Lost, 10);

            Tied.ToNativeOptional(sample.Tied, 10);

            Played.ToNativeOptional(sample.Played, 10);

            For.ToNativeOptional(sample.For, 10);

            Against.ToNativeOptional(sample.Against, 10);

            Difference.ToNativeOptional(sample.Difference, 10);

            Ratio.ToNativeOptional(sample.Ratio, 10);

            Average.ToNativeOptional(sample.Average, 10);

            Rank.ToNative<int>(sample.Rank);

            Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
        }

        /// <summary>
        /// With optionalsOnly true the method stops after Details, so Type is kept; Rank and
        /// Details receive the flag and handle it themselves.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {

            Won.Destroy();

            Lost.Destroy();

            Tied.Destroy();

            Played.Destroy();

            For.Destroy();

            Against.Destroy();

            Difference.Destroy();

            Ratio.Destroy();

            Average.Destroy();

            Rank.Destroy(optionalsOnly);

            Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
            if (optionalsOnly)
            {
                return;
            }

            Type.Destroy();
        }
    }
}
