/*
 * Converts playing-time data between BaseTiming and BaseTimingUnmanaged: three required strings
 * bounded at 12 characters, plus a goalkeeper flag stored as a byte. keysOnly is accepted but
 * never consulted, so FromNative reads all four fields and a ToNative that completes writes all
 * four.
 */
using System;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Dds.NativeInterface.TypePlugin.TypeInfo;
using Renlarex.Types.Dynamic;
namespace DradeZa.Feed.ServiceContract.Implementation
{
    public struct BaseTimingUnmanaged : INativeTopicType <BaseTiming>
    {
        NativeString TimePlayed;
        NativeString TimePlayedMin;
        NativeString TimeIn;
        byte IsGoalKeeperIn;
    
        /// <summary>
        /// No member is optional, so a destroy with optionalsOnly true releases nothing.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            if (optionalsOnly)
            {
                return;
            }

            TimePlayed.Destroy();
            TimePlayedMin.Destroy();
            TimeIn.Destroy();

        }
        
        public void FromNative(BaseTiming sample, bool keysOnly = false)
        {

            sample.TimePlayed = TimePlayed.FromNative();
            sample.TimePlayedMin = TimePlayedMin.FromNative();
            sample.TimeIn = TimeIn.FromNative();
            // Any nonzero byte reads back as true, so 1 gives true and 0 gives false.
            sample.IsGoalKeeperIn = Convert.ToBoolean(IsGoalKeeperIn);

        }
        
        
        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {

            // This 12 must match the bound passed to ToNative below for each of the three strings.
            TimePlayed.Initialize(12, allocateMemory);
            TimePlayedMin.Initialize(12, allocateMemory);
            TimeIn.Initialize(12, allocateMemory);
            IsGoalKeeperIn = 0;

        }
        
        public void ToNative(BaseTiming sample, bool keysOnly = false)
        {
            // Each string is checked just before it is written, so a null TimeIn throws after
            // TimePlayed and TimePlayedMin have already been written.
            if (sample.TimePlayed == null)
            {
                throw new ArgumentNullException("TimePlayed", "Non-optional string TimePlayed cannot be null.");
            }

            TimePlayed.ToNative(sample.TimePlayed, 12);
            if (sample.TimePlayedMin == null)
            {
                throw new ArgumentNullException("TimePlayedMin", "Non-optional string TimePlayedMin cannot be null.");
            }

            TimePlayedMin.ToNative(sample.TimePlayedMin, 12);
            if (sample.TimeIn == null)
            {
                throw new ArgumentNullException("TimeIn", "Non-optional string TimeIn cannot be null.");
            }

            TimeIn.ToNative(sample.TimeIn, 12);
            // Convert.ToByte stores true as 1 and false as 0.
            IsGoalKeeperIn = Convert.ToByte(sample.IsGoalKeeperIn);

        }
    }
}
