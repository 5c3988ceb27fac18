/*
 * Copies BaseResult samples to and from a sequential native struct whose members are mostly
 * optional. These include nested BaseRank, BaseScoring and BaseTiming values held in
 * NativeManagedOptional, bounded strings copied with the optional string calls, an optional Int32
 * Movement, an optional PoolStanding sequence, and three plain sequences. Order is the only member
 * copied in keys-only mode, so both copy methods handle it first and return before anything else.
 * Destroy lets each nested value or sequence release itself with optionalsOnly passed along, while
 * the strings are destroyed unconditionally.
 */
using System;
using System.Runtime.InteropServices;
using Dds = Renlarex.Dds.Core;
using Renlarex.Serialization.Cdr;
using Renlarex.Dds.NativeInterface.TypePlugin;
using XTypes = Renlarex.Types;
using Omg.Types;

namespace DradeZa.Feed.ServiceContract
{
    namespace Implementation
    {
        /// <summary>
        /// This field order is the native layout. Order sits between Movement and PoolStanding,
        /// even though the copy methods handle it first.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct BaseResultUnmanaged : INativeTopicType<BaseResult>
        {
            private NativeManagedOptional Rank;
            private NativeString Result;
            private NativeString Difference;
            private NativeSeq RecordIndicators;
            private NativeString QualificationMark;
            private NativeString IRM;
            private NativeString WLT;
            private NativeString ResultCode;
            private NativeUnmanagedOptional Movement;
            private int Order;
            private NativeOptionalSeq PoolStanding;
            private NativeSeq JudgedElements;
            /// <summary>
            /// These four flags are plain bytes: Convert.ToByte writes 0 or 1, and
            /// Convert.ToBoolean reads any nonzero byte as true.
            /// </summary>
            private byte IsDiscarded;
            private byte IsPending;
            private byte IsOnField;
            private byte IsCurrentGoalKeeper;
            private NativeString Arrive;
            private NativeString Penalty;
            private NativeString Value;
            private NativeString Speed;
            private NativeString Move;
            private NativeString Card;
            private NativeManagedOptional Scoring;
            private NativeManagedOptional Timing;
            private NativeSeq Details;

            /// <summary>
            /// This method has no early return. The string members are destroyed even when
            /// optionalsOnly is true. Each nested value and each sequence gets the flag to apply to
            /// its own content, using the element's unmanaged struct, for example
            /// BaseRecordUnmanaged for RecordIndicators.
            /// </summary>
            public void Destroy(bool optionalsOnly)
            {
                Rank.Destroy<BaseRank, BaseRankUnmanaged>(optionalsOnly);
                Result.Destroy();
                Difference.Destroy();
                RecordIndicators.Destroy<BaseRecord, BaseRecordUnmanaged>(optionalsOnly);
                QualificationMark.Destroy();
                IRM.Destroy();
                WLT.Destroy();
                ResultCode.Destroy();
                Movement.Destroy(optionalsOnly);
                PoolStanding.Destroy<BasePool, BasePoolUnmanaged>(optionalsOnly);
                JudgedElements.Destroy<BaseElement, BaseElementUnmanaged>(optionalsOnly);
                Arrive.Destroy();
                Penalty.Destroy();
                Value.Destroy();
                Speed.Destroy();
                Move.Destroy();
                Card.Destroy();
                Scoring.Destroy<BaseScoring, BaseScoringUnmanaged>(optionalsOnly);
                Timing.Destroy<BaseTiming, BaseTimingUnmanaged>(optionalsOnly);
                Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
            }

            /// <summary>
            /// Order is read before the keysOnly check, so a keys-only read fills only that member
            /// and leaves all others as the sample held them.
            /// </summary>
            public void FromNative(BaseResult sample, bool keysOnly = false)
            {
                sample.Order = Order;

                if (keysOnly)
                {
                    return;
                }

                // Rank, PoolStanding, Scoring and Timing are produced through out parameters and
                // then assigned to the sample. RecordIndicators, JudgedElements and Details are
                // instead filled into the collections the sample already holds.
                BaseRank rank;
                Rank.FromNative<BaseRank, BaseRankUnmanaged>(out rank);
                sample.Rank = rank;
                sample.Result = Result.FromNativeOptional();
                sample.Difference = Difference.FromNativeOptional();
                RecordIndicators.FromNative<BaseRecord, BaseRecordUnmanaged>(sample.RecordIndicators, false);
                sample.QualificationMark = QualificationMark.FromNativeOptional();
                sample.IRM = IRM.FromNativeOptional();
                sample.WLT = WLT.FromNativeOptional();
                sample.ResultCode = ResultCode.FromNativeOptional();
                sample.Movement = Movement.FromNative<System.Int32>();
                ISequence<BasePool> poolStanding;
                PoolStanding.FromNative<BasePool, BasePoolUnmanaged>(out poolStanding, false);
                sample.PoolStanding = poolStanding;
                JudgedElements.FromNative<BaseElement, BaseElementUnmanaged>(sample.JudgedElements, false);
                sample.IsDiscarded = Convert.ToBoolean(IsDiscarded);
                sample.IsPending = Convert.ToBoolean(IsPending);
                sample.IsOnField = Convert.ToBoolean(IsOnField);
                sample.IsCurrentGoalKeeper = Convert.ToBoolean(IsCurrentGoalKeeper);
                sample.Arrive = Arrive.FromNativeOptional();
                sample.Penalty = Penalty.FromNativeOptional();
                sample.Value = Value.FromNativeOptional();
                sample.Speed = Speed.FromNativeOptional();
                sample.Move = Move.FromNativeOptional();
                sample.Card = Card.FromNativeOptional();
                BaseScoring scoring;
                Scoring.FromNative<BaseScoring, BaseScoringUnmanaged>(out scoring);
                sample.Scoring = scoring;
                BaseTiming timing;
                Timing.FromNative<BaseTiming, BaseTimingUnmanaged>(out timing);
                sample.Timing = timing;
                Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
            }

            /// <summary>
            /// The three plain sequences get 0 and Int32.MaxValue as their first two arguments.
            /// PoolStanding is initialized with no arguments. The optional strings, Rank, Scoring,
            /// Timing and Movement are left as they are.
            /// </summary>
            public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
            {
                RecordIndicators.Initialize<BaseRecord, BaseRecordUnmanaged>(0, Int32.MaxValue, allocateMemory);
            Order = 0;
                PoolStanding.Initialize<BasePool, BasePoolUnmanaged>();
                JudgedElements.Initialize<BaseElement, BaseElementUnmanaged>(0, Int32.MaxValue, allocateMemory);
                IsDiscarded = 0;
                IsPending = 0;
                IsOnField = 0;
                IsCurrentGoalKeeper = 0;
                Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(0, Int32.MaxValue, allocateMemory);

            }

            /// <summary>
            /// Order is written before the keysOnly check, so a keys-only write changes only Order.
            /// None of the strings is null-checked here; each goes through ToNativeOptional with
            /// its bound.
            /// </summary>
            public void ToNative(BaseResult sample, bool keysOnly = false)
            {
                Order = sample.Order;

                if (keysOnly)
                {
                    return;
                }

                Rank.ToNative<BaseRank, BaseRankUnmanaged>(sample.Rank);
                // Bounds are 12 for Result, Difference and Value, 3 for WLT, and 10 for
                // QualificationMark, IRM, ResultCode, Arrive, Penalty, Speed, Move and Card.
                Result.ToNativeOptional(sample.Result, 12);
                Difference.ToNativeOptional(sample.Difference, 12);
                RecordIndicators.ToNative<BaseRecord, BaseRecordUnmanaged>(sample.RecordIndicators, false);
                QualificationMark.ToNativeOptional(sample.QualificationMark, 10);
                IRM.ToNativeOptional(sample.IRM, 10);
                WLT.ToNativeOptional(sample.WLT, 3);
                ResultCode.ToNativeOptional(sample.ResultCode, 10);
                Movement.ToNative<System.Int32>(sample.Movement);
                // PoolStanding is the only sequence given an explicit bound on the way in,
                // Int32.MaxValue. The two plain sequences written here get none.
                PoolStanding.ToNative<BasePool, BasePoolUnmanaged>(sample.PoolStanding, Int32.MaxValue, false);
                JudgedElements.ToNative<BaseElement, BaseElementUnmanaged>(sample.JudgedElements, false);
                IsDiscarded = Convert.ToByte(sample.IsDiscarded);
                IsPending = Convert.ToByte(sample.IsPending);
                IsOnField = Convert.ToByte(sample.IsOnField);
                IsCurrentGoalKeeper = Convert.ToByte(sample.IsCurrentGoalKeeper);
                Arrive.ToNativeOptional(sample.Arrive, 10);
                Penalty.ToNativeOptional(sample.Penalty, 10);
                Value.ToNativeOptional(sample.Value, 12);
                Speed.ToNativeOptional(sample.Speed, 10);
                Move.ToNativeOptional(sample.Move, 10);
                Card.ToNativeOptional(sample.Card, 10);
                // Scoring and Timing are copied through their own unmanaged structs,
                // BaseScoringUnmanaged and BaseTimingUnmanaged. Details, written last, uses
                // BaseExtensionUnmanaged for its elements.
                Scoring.ToNative<BaseScoring, BaseScoringUnmanaged>(sample.Scoring);
                Timing.ToNative<BaseTiming, BaseTimingUnmanaged>(sample.Timing);
                Details.ToNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
            }
        }
    }
}
