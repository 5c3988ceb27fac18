/*
 * Copies a BaseCupInfo sample between managed and unmanaged form. The unmanaged form is two ints,
 * a nested BaseDateTimeUnmanaged timestamp, three optional strings bounded at 80 and a status
 * enum. No field is handled apart in key-only mode, so FromNative and ToNative ignore keysOnly and
 * copy every field.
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
    public struct BaseCupInfoUnmanaged
    : INativeTopicType<BaseCupInfo>
    {

        private int X;
        private int Y;
        private BaseDateTimeUnmanaged TimeStamp;
        private NativeString Last;
        private NativeString Type;
        private NativeString TypeModifier;
        private BaseCupInfoStatusKind Status;

        /// <summary>
        /// The optional strings are released whatever optionalsOnly says. The timestamp receives
        /// the flag and decides for itself.
        /// </summary>
        public void Destroy(bool optionalsOnly)
        {
            TimeStamp.Destroy(optionalsOnly);
            Last.Destroy();
            Type.Destroy();
            TypeModifier.Destroy();
        }

        public void FromNative(BaseCupInfo sample, bool keysOnly = false)
        {
            sample.X = X;
            sample.Y = Y;
            TimeStamp.FromNative(sample.TimeStamp, false);
            // The three strings go through FromNativeOptional and ToNativeOptional, and no null
            // check is made on them, unlike the required strings in the other types.
            sample.Last = Last.FromNativeOptional();
            sample.Type = Type.FromNativeOptional();
            sample.TypeModifier = TypeModifier.FromNativeOptional();
            sample.Status = Status;
        }

        public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
        {
            X = 0;
            Y = 0;
            TimeStamp.Initialize(allocatePointers, allocateMemory);
            Status = BaseCupInfoStatusKind.UNDEFINED;
        }

        public void ToNative(BaseCupInfo sample, bool keysOnly = false)
        {
            X = sample.X;
            Y = sample.Y;
            TimeStamp.ToNative(sample.TimeStamp, false);
            Last.ToNativeOptional(
                sample.Last,
                80);
            Type.ToNativeOptional(
                sample.Type,
                80);
            TypeModifier.ToNativeOptional(
                sample.TypeModifier,
                80);
            Status = sample.Status;
        }
    }
}
