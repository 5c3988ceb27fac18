/*
 * Native mirror of Record that converts samples between managed and native form for the type built
 * in RecordPlugin. Fields follow that type's member order. Required strings use plain native
 * string calls, optional strings use the optional calls, optional nested structs sit in
 * managed-optional holders, and lists use NativeSeq. RecordId is the only key, so keysOnly
 * conversions copy just that field. Destroy's optionalsOnly mode frees the optional pieces but
 * keeps the required strings.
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
	
	public unsafe struct RecordUnmanaged : INativeTopicType<Record>
	{
		private BaseSourceUnmanaged Source;
		private StfTimeUnmanaged StfTime;
		private QuamemexTimeCodeUnmanaged TimeCode;
		private NativeString RecordId;
		private NativeString TournamentNodeId;
		private NativeString RecordTypeId;
		private NativeString ParticipantId;
		private NativeSeq RelatedParticipants;
		private int Order;
		private NativeString Performance;
		/// <summary>
		/// Holds an optional BaseDateTime. Place below works the same way for BasePlace.
		/// </summary>
		private NativeManagedOptional EstablishedDate;
		private NativeString Competition;
		private NativeManagedOptional Place;
		private NativeString SportId;
		/// <summary>
		/// Despite its name, Modifier holds a nested record-information struct, converted with that
		/// struct's own ToNative and FromNative.
		/// </summary>
		private BaseRecordInformationUnmanaged Modifier;
		private NativeString NotEstablishedDescription;
		private NativeString BrokenTournamentNodeId;
		private NativeSeq Details;
		
		/// <summary>
		/// The optional strings (ParticipantId, Competition, NotEstablishedDescription,
		/// BrokenTournamentNodeId) are released on every call. The optional holders, nested structs
		/// and sequences receive optionalsOnly. The five required strings are freed only on a full
		/// destroy.
		/// </summary>
		public void Destroy(bool optionalsOnly)
		{
			Source.Destroy(optionalsOnly);
			this.StfTime.Destroy(optionalsOnly);
			TimeCode.Destroy(optionalsOnly);
			ParticipantId.Destroy();
			RelatedParticipants.Destroy<BaseActor, BaseActorUnmanaged>(optionalsOnly);
			EstablishedDate.Destroy<BaseDateTime, BaseDateTimeUnmanaged>(optionalsOnly);
			Competition.Destroy();
			Place.Destroy<BasePlace, BasePlaceUnmanaged>(optionalsOnly);
			Modifier.Destroy(optionalsOnly);
			NotEstablishedDescription.Destroy();
			BrokenTournamentNodeId.Destroy();
			Details.Destroy<BaseExtension, BaseExtensionUnmanaged>(optionalsOnly);
			if (optionalsOnly) {
				return;
			}
			RecordId.Destroy();
			TournamentNodeId.Destroy();
			RecordTypeId.Destroy();
			this.Performance.Destroy();
			SportId.Destroy();
		}
		
		/// <summary>
		/// keysOnly true fills RecordId alone, so a key-only read leaves TournamentNodeId, Order,
		/// Details and every other property exactly as sample held them.
		/// </summary>
		public void FromNative(Record sample, bool keysOnly = false)
		{
			sample.RecordId = RecordId.FromNative();
			if (keysOnly) {
				return;
			}
			Source.FromNative(sample.Source, keysOnly);
			this.StfTime.FromNative(sample.StfTime, keysOnly);
			TimeCode.FromNative(sample.TimeCode, keysOnly);
			sample.TournamentNodeId = TournamentNodeId.FromNative();
			sample.RecordTypeId = RecordTypeId.FromNative();
			// Optional strings are read with FromNativeOptional, the counterpart of the
			// ToNativeOptional calls in ToNative. Required strings use FromNative.
			sample.ParticipantId = ParticipantId.FromNativeOptional();
			RelatedParticipants.FromNative<BaseActor, BaseActorUnmanaged>(sample.RelatedParticipants, false);
			sample.Order = Order;
			sample.Performance = this.Performance.FromNative();
			// A property cannot be passed as out, so the optional struct is read into a local and
			// then assigned, which replaces sample.EstablishedDate. Place below follows the same
			// pattern.
			BaseDateTime __tmpEstablishedDate;
			EstablishedDate.FromNative<BaseDateTime, BaseDateTimeUnmanaged>(out __tmpEstablishedDate);
			sample.EstablishedDate = __tmpEstablishedDate;
			sample.Competition = Competition.FromNativeOptional();
			BasePlace __tmpPlace;
			Place.FromNative<BasePlace, BasePlaceUnmanaged>(out __tmpPlace);
			sample.Place = __tmpPlace;
			sample.SportId = SportId.FromNative();
			Modifier.FromNative(sample.Modifier, keysOnly);
			sample.NotEstablishedDescription = NotEstablishedDescription.FromNativeOptional();
			sample.BrokenTournamentNodeId = BrokenTournamentNodeId.FromNativeOptional();
			Details.FromNative<BaseExtension, BaseExtensionUnmanaged>(sample.Details, false);
		}
		
		/// <summary>
		/// Capacities match RecordPlugin's bounds: RecordId 60, TournamentNodeId 80, RecordTypeId
		/// 20, Performance 20 and SportId 10. Both sequences start empty with a maximum of
		/// int.MaxValue. Optional strings and optional holders are not set up here.
		/// </summary>
		public void Initialize(bool allocatePointers = true, bool allocateMemory = true)
		{
			Source.Initialize(allocatePointers, allocateMemory);
			this.StfTime.Initialize(allocatePointers, allocateMemory);
			TimeCode.Initialize(allocatePointers, allocateMemory);
			RecordId.Initialize(60, allocateMemory);
			TournamentNodeId.Initialize(80, allocateMemory);
			RecordTypeId.Initialize(20, allocateMemory);
			RelatedParticipants.Initialize<BaseActor, BaseActorUnmanaged>(0, int.MaxValue, allocateMemory);
			Order = default(int);
			this.Performance.Initialize(20, allocateMemory);
			SportId.Initialize(10, allocateMemory);
			Modifier.Initialize(allocatePointers, allocateMemory);
			Details.Initialize<BaseExtension, BaseExtensionUnmanaged>(0, int.MaxValue, allocateMemory);
		}
		
		/// <summary>
		/// Required strings are null-checked one by one in member order, so a null value throws
		/// ArgumentNullException with every earlier member already written. Only RecordId is
		/// checked when keysOnly is true. Optional strings and structs are passed on without a null
		/// check.
		/// </summary>
		public void ToNative(Record sample, bool keysOnly = false)
		{
			if (sample.RecordId == null) {
				throw new System.ArgumentNullException("RecordId", "Non-optional string RecordId cannot be null.");
			}
			RecordId.ToNative(sample.RecordId, 60);
			if (keysOnly) {
				return;
			}
			Source.ToNative(sample.Source, keysOnly);
			this.StfTime.ToNative(sample.StfTime, keysOnly);
			TimeCode.ToNative(sample.TimeCode, keysOnly);
			if (sample.TournamentNodeId == null) {
				throw new System.ArgumentNullException("TournamentNodeId", "Non-optional string TournamentNodeId cannot be null.");
			}
			TournamentNodeId.ToNative(sample.TournamentNodeId, 80);
			if (sample.RecordTypeId == null) {
				throw new System.ArgumentNullException("RecordTypeId", "Non-optional string RecordTypeId cannot be null.");
			}
			RecordTypeId.ToNative(sample.RecordTypeId, 20);
			ParticipantId.ToNativeOptional(sample.ParticipantId, 40);
			// The cast throws InvalidCastException if RelatedParticipants does not implement
			// IList<BaseActor>. Details below is cast the same way.
			RelatedParticipants.ToNative<BaseActor, BaseActorUnmanaged>((System.Collections.Generic.IList<BaseActor>)sample.RelatedParticipants, false);
			Order = sample.Order;
			if (sample.Performance == null) {
				throw new System.ArgumentNullException("Performance", "Non-optional string Performance cannot be null.");
			}
			this.Performance.ToNative(sample.Performance, 20);
			EstablishedDate.ToNative<BaseDateTime, BaseDateTimeUnmanaged>(sample.EstablishedDate);
			Competition.ToNativeOptional(sample.Competition, 80);
			Place.ToNative<BasePlace, BasePlaceUnmanaged>(sample.Place);
			if (sample.SportId == null) {
				throw new System.ArgumentNullException("SportId", "Non-optional string SportId cannot be null.");
			}
			SportId.ToNative(sample.SportId, 10);
			// keysOnly is always false at this point, because key-only conversions have already
			// returned.
			Modifier.ToNative(sample.Modifier, keysOnly);
			NotEstablishedDescription.ToNativeOptional(sample.NotEstablishedDescription, 80);
			BrokenTournamentNodeId.ToNativeOptional(sample.BrokenTournamentNodeId, 80);
			Details.ToNative<BaseExtension, BaseExtensionUnmanaged>((System.Collections.Generic.IList<BaseExtension>)sample.Details, false);
		}
	}
}
