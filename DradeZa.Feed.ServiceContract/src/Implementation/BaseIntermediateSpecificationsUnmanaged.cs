/*
 * Converts one specification entry, the element type of the Specifications sequence in the
 * intermediate record, between its managed class and a sequentially laid-out native struct. Code
 * is the key and is converted before the keysOnly return; five required strings and one optional
 * Leader follow. The intermediate record's CreateDynamicType takes this entry's description from
 * BaseIntermediateSpecificationsSupport.
 */
namespace DradeZa.Feed.ServiceContract.Implementation
{
    #pragma warning disable 1591

    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Sequential)]
    public struct BaseIntermediateSpecificationsUnmanaged : Renlarex.Dds.NativeInterface.TypePlugin.INativeTopicType<global::DradeZa.Feed.ServiceContract.BaseIntermediateSpecifications>
    {
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Code;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Current;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Total;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString ToGo;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Last;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Average;
        private Renlarex.Dds.NativeInterface.TypePlugin.NativeString Leader;

        /// <summary>
        /// Leader, the only optional member, is freed on every call. The six required strings are
        /// freed only when optionalsOnly is false.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            Leader.Destroy();

            if (optionalsOnly)
            {
                return;
            }

            Code.Destroy();
            Current.Destroy();
            Total.Destroy();
            ToGo.Destroy();
            Last.Destroy();
            Average.Destroy();
        }

        /// <summary>
        /// Only Code is read in keysOnly mode. Otherwise Current, Total, ToGo, Last and Average
        /// follow as required strings, and Leader comes through FromNativeOptional.
        /// </summary>
        public void FromNative(global::DradeZa.Feed.ServiceContract.BaseIntermediateSpecifications sample, bool keysOnly = false)
        {
            sample.Code = Code.FromNative();

            if (keysOnly)
            {
                return;
            }

            sample.Current = Current.FromNative();
            sample.Total = Total.FromNative();
            sample.ToGo = ToGo.FromNative();
            sample.Last = Last.FromNative();
            sample.Average = Average.FromNative();
            sample.Leader = Leader.FromNativeOptional();
        }

        /// <summary>
        /// Each required string gets a 10-character buffer, the bound ToNative uses. Leader, with
        /// its 40-character bound, is not set up here.
        /// </summary>
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            Code.Initialize(10, allocateMemory);
            Current.Initialize(10, allocateMemory);
            Total.Initialize(10, allocateMemory);
            ToGo.Initialize(10, allocateMemory);
            Last.Initialize(10, allocateMemory);
            Average.Initialize(10, allocateMemory);
        }

        /// <summary>
        /// Every required string is null-checked just before its own write. A null Total, for
        /// example, throws ArgumentNullException after Code and Current are already converted.
        /// keysOnly stops the method after Code.
        /// </summary>
        public void ToNative(global::DradeZa.Feed.ServiceContract.BaseIntermediateSpecifications sample, bool keysOnly = false)
        {
            if (sample.Code == null)
            {
                throw new global::System.ArgumentNullException("Code", "Non-optional string Code cannot be null.");
            }

            Code.ToNative(sample.Code, 10);

            if (keysOnly)
            {
                return;
            }

            if (sample.Current == null)
            {
                throw new global::System.ArgumentNullException("Current", "Non-optional string Current cannot be null.");
            }

            Current.ToNative(sample.Current, 10);

            if (sample.Total == null)
            {
                throw new global::System.ArgumentNullException("Total", "Non-optional string Total cannot be null.");
            }

            Total.ToNative(sample.Total, 10);

            if (sample.ToGo == null)
            {
                throw new global::System.ArgumentNullException("ToGo", "Non-optional string ToGo cannot be null.");
            }

            ToGo.ToNative(sample.ToGo, 10);

            if (sample.Last == null)
            {
                throw new global::System.ArgumentNullException("Last", "Non-optional string Last cannot be null.");
            }

            Last.ToNative(sample.Last, 10);

            if (sample.Average == null)
            {
                throw new global::System.ArgumentNullException("Average", "Non-optional string Average cannot be null.");
            }

            Average.ToNative(sample.Average, 10);
            // Leader is the only member with a bound other than 10, and the only one written
            // without a null check.
            Leader.ToNativeOptional(sample.Leader, 40);
        }
    }

    #pragma warning restore 1591

} // namespace DradeZa.Feed.ServiceContract.Implementation
