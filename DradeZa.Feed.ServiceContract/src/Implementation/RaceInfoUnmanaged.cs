/*
 * Native-side mirror of RaceInfo that holds native strings, nested unmanaged structs and
 * sequences. ToNative copies a managed sample in and FromNative copies it back out. Initialize
 * sets defaults and string capacities, and Destroy releases the native parts. The keysOnly and
 * optionalsOnly flags let callers handle only the key members or only the optional parts. Fields
 * follow the member order and string bounds declared in RaceInfoPlugin.CreateDynamicType.
 */
using System;
using System.Collections.Generic;
using Omg.DataDistributionService.Foundation;
using Omg.DataDistributionService.Topic;
using Renlarex.Dds.Core;
using Renlarex.Dds.NativeInterface.TypePlugin;
using Renlarex.Types.Dynamic;
using Omg.Types;

namespace DradeZa.Feed.ServiceContract.Implementation
{
	
	public unsafe struct RaceInfoUnmanaged : INativeTopicType<RaceInfo>
	{
		private BaseSourceUnmanaged Source;
		private StfTimeUnmanaged StfTime;
		private QuamemexTimeCodeUnmanaged TimeCode;
		private NativeString TournamentNodeId;
		private NativeString ParticipantId;
		private NativeString TypeId;
		private int ItemId;
		private NativeString Modifier;
		private RaceInfoStatusKind Status;
		private BaseRunningTimeUnmanaged Clock;
		private NativeSeq Periods;
		/// <summary>
		/// Intermediates is optional, so it uses an optional-sequence holder instead of NativeSeq.
		/// </summary>
		private NativeOptionalSeq Intermediates;
		private NativeSeq Records;
		private NativeSeq Details;
		
		/// <summary>
		/// Nested structs, the optional Modifier string and all four sequences are released on
		/// every call, with optionalsOnly passed down. The three required key strings are freed
		/// only on a full destroy, when optionalsOnly is false.
		/// </summary>
		public void Destroy(bool optionalsOnly)
		{
			Source.Destroy(optionalsOnly);
			this.StfTime.Destroy(optionalsOnly);
			TimeCode.Destroy(optionalsOnly);
			Modifier.Destroy();
			Clock.Destroy(optionalsOnly);
			Periods.Destroy<BasePeriod, BasePeriodUnmanaged>(optionalsOnly);
			Intermediates.Destroy<BaseIntermediate, BaseIntermediateUnmanaged>(optionalsOnly);
			Records.Destroy<BaseRecords, BaseRecordsUnmanaged>(optionalsOnly);
			Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
			if (optionalsOnly) {
				return;
			}
			TournamentNodeId.Destroy();
			ParticipantId.Destroy();
			TypeId.Destroy();
		}
		
		/// <summary>
		/// Key members are copied first so that a keysOnly read can stop after them. For example,
		/// keysOnly true fills TournamentNodeId, ParticipantId, TypeId and ItemId and leaves every
		/// other property of sample as it was.
		/// </summary>
		public void FromNative(RaceInfo sample, bool keysOnly = false)
		{
			sample.TournamentNodeId = TournamentNodeId.FromNative();
			sample.ParticipantId = ParticipantId.FromNative();
			sample.TypeId = TypeId.FromNative();
			sample.ItemId = ItemId;
			if (keysOnly) {
				return;
			}
			Source.FromNative(sample.Source, keysOnly);
			this.StfTime.FromNative(sample.StfTime, keysOnly);
			TimeCode.FromNative(sample.TimeCode, keysOnly);
			sample.Modifier = Modifier.FromNativeOptional();
			sample.Status = Status;
			Clock.FromNative(sample.Clock, keysOnly);
			Periods.FromNative<BasePeriod, BasePeriodUnmanaged>(sample.Periods, false);
			// A property cannot be passed as an out argument, so the optional sequence is read
			// into a local and then assigned. This replaces sample.Intermediates, whereas Periods,
			// Records and Details fill the lists sample already holds.
			ISequence<BaseIntermediate> __tmpIntermediates;
			Intermediates.FromNative<BaseIntermediate, BaseIntermediateUnmanaged>(out __tmpIntermediates, false);
			sample.Intermediates = __tmpIntermediates;
			Records.FromNative<BaseRecords, BaseRecordsUnmanaged>(sample.Records, false);
			Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
		}
		
		/// <summary>
		/// String capacities 80, 40 and 20 match the bounds in the dynamic type. Status starts at
		/// UNDEFINED, and the required sequences start at length 0 with a maximum of int.MaxValue.
		/// Modifier is not touched here.
		/// </summary>
		public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
		{
			Source.Initialize(allocatePointers, allocateMemory);
			this.StfTime.Initialize(allocatePointers, allocateMemory);
			TimeCode.Initialize(allocatePointers, allocateMemory);
			TournamentNodeId.Initialize(80, allocateMemory);
			ParticipantId.Initialize(40, allocateMemory);
			TypeId.Initialize(20, allocateMemory);
			ItemId = default(int);
			Status = RaceInfoStatusKind.UNDEFINED;
			Clock.Initialize(allocatePointers, allocateMemory);
			Periods.Initialize<BasePeriod, BasePeriodUnmanaged>(0, int.MaxValue, allocateMemory);
			// Unlike the required sequences, the optional sequence takes no length, maximum or
			// allocation arguments.
			Intermediates.Initialize<BaseIntermediate, BaseIntermediateUnmanaged>();
			Records.Initialize<BaseRecords, BaseRecordsUnmanaged>(0, int.MaxValue, allocateMemory);
			Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(0, int.MaxValue, allocateMemory);
		}
		
		/// <summary>
		/// Each required key string is null-checked just before it is copied. A null key throws
		/// ArgumentNullException, and any earlier keys have already been written. With keysOnly the
		/// method returns right after ItemId.
		/// </summary>
		public void ToNative(RaceInfo sample, bool keysOnly = false)
		{
			if (sample.TournamentNodeId == null) {
				throw new System.ArgumentNullException("TournamentNodeId", "Non-optional string TournamentNodeId cannot be null.");
			}
			TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
			if (sample.ParticipantId == null) {
				throw new System.ArgumentNullException("ParticipantId", "Non-optional string ParticipantId cannot be null.");
			}
			ParticipantId.ToNative(sample.ParticipantId, 40);
			if (sample.TypeId == null) {
				throw new System.ArgumentNullException("TypeId", "Non-optional string TypeId cannot be null.");
			}
			TypeId.ToNative(sample.TypeId, 20);
			ItemId = sample.ItemId;
			if (keysOnly) {
				return;
			}
			Source.ToNative(sample.Source, keysOnly);
			this.StfTime.ToNative(sample.StfTime, keysOnly);
			TimeCode.ToNative(sample.TimeCode, keysOnly);
			// Modifier is optional, so a null value goes to ToNativeOptional instead of throwing.
			Modifier.ToNativeOptional(sample.Modifier, 10);
			Status = sample.Status;
			Clock.ToNative(sample.Clock, keysOnly);
			// Each sequence property is cast to IList<T>. A collection that does not implement
			// IList<T> makes the cast throw InvalidCastException.
			Periods.ToNative<BasePeriod, BasePeriodUnmanaged>((System.Collections.Generic.IList<BasePeriod>)sample.Periods, false);
			Intermediates.ToNative<BaseIntermediate, BaseIntermediateUnmanaged>((System.Collections.Generic.IList<BaseIntermediate>)sample.Intermediates, int.MaxValue, false);
			Records.ToNative<BaseRecords, BaseRecordsUnmanaged>((System.Collections.Generic.IList<BaseRecords>)sample.Records, false);
			Details.ToNative<BaseExtension, BaseExtensionUnmanaged>((System.Collections.Generic.IList<BaseExtension>)sample.Details, false);
		}
	}
}
