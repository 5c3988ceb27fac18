/*
 * Copies a BaseDateTime sample between managed and unmanaged form: a DateTime string bounded at 29
 * plus four flags stored natively as bytes. No field is handled apart in key-only mode, so
 * FromNative and ToNative copy everything regardless of keysOnly.
 */
using System;
using Omg.Types;
using Omg.Types.ObjectModel;
using Omg.Types.ObjectModel.Typing;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;

namespace DradeZa.Feed.ServiceContract.Implementation
{
    public struct BaseDateTimeUnmanaged
    : INativeTopicType<BaseDateTime>
    {

        private NativeString DateTime;
        /// <summary>
        /// Each flag is one byte on the native side and a bool on the managed side. Convert maps
        /// true to 1 and false to 0 and reads any nonzero byte as true, so a stored 2 comes back as
        /// true and is written out again as 1.
        /// </summary>
        private byte IsDateHidden;
        private byte IsTimeHidden;
        private byte IsDateEstimated;
        private byte IsTimeEstimated;

        public void Destroy(bool optionalsOnly)
        {

            if (optionalsOnly) {
                return;
            }

            DateTime.Destroy();
        }

        public void FromNative(BaseDateTime sample, bool keysOnly = false)
        {
            sample.DateTime = DateTime.FromNative();
            sample.IsDateHidden = Convert.ToBoolean(IsDateHidden);
            sample.IsTimeHidden = Convert.ToBoolean(IsTimeHidden);
            sample.IsDateEstimated = Convert.ToBoolean(IsDateEstimated);
            sample.IsTimeEstimated = Convert.ToBoolean(IsTimeEstimated);
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            // Bound 29 matches the string bound declared for DateTime in BaseDateTimePlugin.
            DateTime.Initialize(
                29,
                allocateMemory);
            IsDateHidden = 0;
            IsTimeHidden = 0;
            IsDateEstimated = 0;
            IsTimeEstimated = 0;
        }

        public void ToNative(BaseDateTime sample, bool keysOnly = false)
        {

            if (sample.DateTime == null) {
                throw new ArgumentNullException("DateTime", "Non-optional string DateTime cannot be null.");
            }
            DateTime.ToNative(
                sample.DateTime,
                29);
            IsDateHidden = Convert.ToByte(sample.IsDateHidden);
            IsTimeHidden = Convert.ToByte(sample.IsTimeHidden);
            IsDateEstimated = Convert.ToByte(sample.IsDateEstimated);
            IsTimeEstimated = Convert.ToByte(sample.IsTimeEstimated);
        }
    }
}
