#pragma warning disable 1591

using System;
using System.Linq;

namespace DradeZa.Feed.ServiceContract {
/// <summary>
/// A message that pairs a tournament node id with an ordered list of BaseAction entries, plus the
/// shared source and time values.
/// </summary>
[StateInfo]
    public class PlayByPlay : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType
        ,System.ICloneable, System.IEquatable<PlayByPlay>
    {
        /// <summary>
        /// TournamentNodeId is the only member tagged Key here, and it starts as an empty string
        /// rather than null, so Equals can call TournamentNodeId.Equals without a null check.
        /// </summary>
        [Omg.Types.Key, Omg.Types.Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;

        public DradeZa.Feed.ServiceContract.BaseSource Source { get; set; }
        
        public DradeZa.Feed.ServiceContract.StfTime StfTime { get; set; }
        
        public DradeZa.Feed.ServiceContract.QuamemexTimeCode TimeCode { get; set; }
        /// <summary>
        /// Actions has no setter, so it can only be assigned in a constructor; callers change the
        /// list by adding or removing items in the existing sequence.
        /// </summary>
        public Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseAction> Actions { get; }

        /// <summary>
        /// Fills every non-optional reference member with a fresh empty instance, so Equals and
        /// GetHashCode can use them at once on a default-built object.
        /// </summary>
        public PlayByPlay()
        {
            Source = (new DradeZa.Feed.ServiceContract.BaseSource());
            StfTime = (new DradeZa.Feed.ServiceContract.StfTime());
            TimeCode = (new DradeZa.Feed.ServiceContract.QuamemexTimeCode());
            Actions = (new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseAction>());
        }
        
        /// <summary>
        /// Stores the arguments as given, without copying; the sequence passed as Actions is kept
        /// by reference, so later changes made through the caller's reference show up in this
        /// object.
        /// </summary>
        public PlayByPlay(DradeZa.Feed.ServiceContract.BaseSource Source, DradeZa.Feed.ServiceContract.StfTime StfTime, DradeZa.Feed.ServiceContract.QuamemexTimeCode TimeCode, string TournamentNodeId, Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseAction> Actions)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.TournamentNodeId = TournamentNodeId;
            this.Actions = Actions;
        }

        /**
         * Copy constructor.
         * @param other Object to be copied.
         */
        public PlayByPlay(DradeZa.Feed.ServiceContract.PlayByPlay other)
        {
            // With a null argument the constructor returns before any assignment; TournamentNodeId
            // still holds its initializer value of empty string, but Source, StfTime, TimeCode and
            // Actions stay null because this constructor does not chain to the default one.
            if (other == null) {
                return;
            }
            Source = new DradeZa.Feed.ServiceContract.BaseSource(other.Source);
            StfTime = new DradeZa.Feed.ServiceContract.StfTime(other.StfTime);
            TimeCode = new DradeZa.Feed.ServiceContract.QuamemexTimeCode(other.TimeCode);
            TournamentNodeId = other.TournamentNodeId;
            // Builds a new sequence in which each action is rebuilt through the BaseAction copy
            // constructor, in the same order, so the copy does not hold the source's sequence
            // object.
            Actions = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseAction >(
                other.Actions.Select(element => new DradeZa.Feed.ServiceContract.BaseAction(element)));
        }

        /**
         * Clone this object.
         * @return A deep copy of this object.
         */
        public object Clone()
        {
            // Delegates to the copy constructor, so the result is a new PlayByPlay whose nested
            // values are each rebuilt by their own copy constructors.
            return new DradeZa.Feed.ServiceContract.PlayByPlay(this);
        }

        /**
         * Compute the hashcode for this object.
         * @return A hashcode for this object. This hashcode is based on the
         * values of the fields.
         */
        public override int GetHashCode()
        {
            // Mixes the members in a fixed order with System.HashCode; equal objects produce the
            // same value because every member used here is also checked by Equals.
            HashCode hash = new HashCode();
            hash.Add(Source);
            hash.Add(StfTime);
            hash.Add(TimeCode);
            hash.Add(TournamentNodeId);
            // Only the number of actions goes into the hash, not their contents, so two messages
            // with actions [a, b] and [c, d] and identical other members hash alike but differ
            // under Equals; this keeps the hash consistent with SequenceEqual at the cost of more
            // collisions.
            hash.Add(Actions.Count);
            return hash.ToHashCode();
        }

        /**
         * Compare to another PlayByPlay.
         * @param other Object to be compared.
         * @return true if objects are equal, false otherwise.
         */
        public bool Equals(DradeZa.Feed.ServiceContract.PlayByPlay other)
        {
            // A null argument is never equal, and the same instance is equal to itself before any
            // member is compared.
            if (other == null) { return false;  }
            if (object.ReferenceEquals(this, other)) { return true; }
            if (!Source.Equals(other.Source)) {
                return false;
            }
            if (!StfTime.Equals(other.StfTime)) {
                return false;
            }
            if (!TimeCode.Equals(other.TimeCode)) {
                return false;
            }
            // string.Equals(string) compares ordinally, so ids that differ only in letter case are
            // not equal.
            if (!TournamentNodeId.Equals(other.TournamentNodeId)) {
                return false;
            }
            // SequenceEqual compares pairs in order with each element's default equality, so [a,
            // b] and [b, a] are unequal even though their counts, and so their hash contributions,
            // match.
            if (!Actions.SequenceEqual(other.Actions)) {
                return false;
            }

            return true;
        }
        
        /**
         * Check if this object is equal to another Object.
         * @param obj The other object used in the comparison.
         * @return true if the objects are equal, false otherwise.
         */
        public override bool Equals(object obj)
        {
            // The as cast yields null for any object that is not a PlayByPlay, which the typed
            // overload turns into false.
            return Equals(obj as DradeZa.Feed.ServiceContract.PlayByPlay);
        }

        /**
         * To assist in debugging.
         */
        public override string ToString()
        {
            // Text is produced by the shared PlayByPlaySupport instance rather than built here.
            return DradeZa.Feed.ServiceContract.PlayByPlaySupport.Instance.ToString(this);
        }
    }
}
namespace DradeZa.Feed.ServiceContract {
/// <summary>
/// A message holding a tournament node id, an optional period text and two ordered lists, one of
/// BaseCurrent progressions and one of BaseExtension details.
/// </summary>
[StateInfo]
    public class Progress : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType
        ,System.ICloneable, System.IEquatable<Progress>
    {
        /// <summary>
        /// Period is tagged Optional and has no initializer, so it is null until set, and Equals
        /// compares it with the null-safe object.Equals.
        /// </summary>
        [Omg.Types.Optional, Omg.Types.Bound(-1)]
        public string Period { get; set; }
        
        [Omg.Types.Key, Omg.Types.Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;

        public DradeZa.Feed.ServiceContract.BaseSource Source { get; set; }
        
        public DradeZa.Feed.ServiceContract.StfTime StfTime { get; set; }
        
        public DradeZa.Feed.ServiceContract.QuamemexTimeCode TimeCode { get; set; }
        /// <summary>
        /// Both lists are getter-only and can only be replaced through a constructor; their
        /// contents are changed in place.
        /// </summary>
        public Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseCurrent> Progressions { get; }
        public Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseExtension> Details { get; }

        /// <summary>
        /// Period is left null here, while both lists start empty rather than null.
        /// </summary>
        public Progress()
        {
            Source = (new DradeZa.Feed.ServiceContract.BaseSource());
            StfTime = (new DradeZa.Feed.ServiceContract.StfTime());
            TimeCode = (new DradeZa.Feed.ServiceContract.QuamemexTimeCode());
            Progressions = (new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseCurrent>());
            Details = (new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseExtension>());
        }
        
        /// <summary>
        /// Keeps the given Progressions and Details sequences by reference instead of copying them.
        /// </summary>
        public Progress(DradeZa.Feed.ServiceContract.BaseSource Source, DradeZa.Feed.ServiceContract.StfTime StfTime, DradeZa.Feed.ServiceContract.QuamemexTimeCode TimeCode, string TournamentNodeId, string Period, Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseCurrent> Progressions, Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseExtension> Details)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.TournamentNodeId = TournamentNodeId;
            this.Period = Period;
            this.Progressions = Progressions;
            this.Details = Details;
        }

        /**
         * Copy constructor.
         * @param other Object to be copied.
         */
        public Progress(DradeZa.Feed.ServiceContract.Progress other)
        {
            // A null argument leaves every member except TournamentNodeId, which keeps its
            // empty-string initializer, at null, including both lists.
            if (other == null) {
                return;
            }
            Source = new DradeZa.Feed.ServiceContract.BaseSource(other.Source);
            StfTime = new DradeZa.Feed.ServiceContract.StfTime(other.StfTime);
            TimeCode = new DradeZa.Feed.ServiceContract.QuamemexTimeCode(other.TimeCode);
            TournamentNodeId = other.TournamentNodeId;
            Period = other.Period;
            // Each progression and each detail is rebuilt through its own copy constructor, and
            // the original order is preserved.
            Progressions = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseCurrent >(
                other.Progressions.Select(element => new DradeZa.Feed.ServiceContract.BaseCurrent(element)));
            Details = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseExtension >(
                other.Details.Select(element => new DradeZa.Feed.ServiceContract.BaseExtension(element)));
        }

        /**
         * Clone this object.
         * @return A deep copy of this object.
         */
        public object Clone()
        {
            // Returns a new Progress built by the copy constructor above.
            return new DradeZa.Feed.ServiceContract.Progress(this);
        }

        /**
         * Compute the hashcode for this object.
         * @return A hashcode for this object. This hashcode is based on the
         * values of the fields.
         */
        public override int GetHashCode()
        {
            // Period may be null here; HashCode.Add accepts a null value and mixes it in without
            // throwing.
            HashCode hash = new HashCode();
            hash.Add(Source);
            hash.Add(StfTime);
            hash.Add(TimeCode);
            hash.Add(TournamentNodeId);
            hash.Add(Period);
            // As with the other list members in this file, only the element counts enter the hash,
            // so a Progress with two progressions and zero details and one with zero progressions
            // and two details differ in hash because the counts are added in a fixed order.
            hash.Add(Progressions.Count);
            hash.Add(Details.Count);
            return hash.ToHashCode();
        }

        /**
         * Compare to another Progress.
         * @param other Object to be compared.
         * @return true if objects are equal, false otherwise.
         */
        public bool Equals(DradeZa.Feed.ServiceContract.Progress other)
        {
            // Null and same-instance cases are settled before any member access.
            if (other == null) { return false;  }
            if (object.ReferenceEquals(this, other)) { return true; }
            if (!Source.Equals(other.Source)) {
                return false;
            }
            if (!StfTime.Equals(other.StfTime)) {
                return false;
            }
            if (!TimeCode.Equals(other.TimeCode)) {
                return false;
            }
            if (!TournamentNodeId.Equals(other.TournamentNodeId)) {
                return false;
            }
            // object.Equals treats two null periods as equal and a null against a non-null period
            // as unequal.
            if (!object.Equals(Period, other.Period)) {
                return false;
            }
            // Both lists must match element by element and in order.
            if (!Progressions.SequenceEqual(other.Progressions)) {
                return false;
            }
            if (!Details.SequenceEqual(other.Details)) {
                return false;
            }

            return true;
        }
        
        /**
         * Check if this object is equal to another Object.
         * @param obj The other object used in the comparison.
         * @return true if the objects are equal, false otherwise.
         */
        public override bool Equals(object obj)
        {
            // Non-Progress arguments become null through the as cast and so compare as unequal.
            return Equals(obj as DradeZa.Feed.ServiceContract.Progress);
        }

        /**
         * To assist in debugging.
         */
        public override string ToString()
        {
            // Formatting is left to the shared ProgressSupport instance.
            return DradeZa.Feed.ServiceContract.ProgressSupport.Instance.ToString(this);
        }
    }
}
namespace DradeZa.Feed.ServiceContract {
/// <summary>
/// A message keyed by tournament node, participant, type id and item number that carries a status,
/// a running clock, and lists of periods, optional intermediates, records and details.
/// </summary>
[StateInfo]
    public class RaceInfo : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType
        ,System.ICloneable, System.IEquatable<RaceInfo>
    {
        [Omg.Types.Optional, Omg.Types.Bound(10)]
        public string Modifier { get; set; }
        
        [Omg.Types.Key, Omg.Types.Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;
        
        [Omg.Types.Key, Omg.Types.Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;
        
        [Omg.Types.Key, Omg.Types.Bound(20)]
        public string TypeId { get; set; } = string.Empty;
        
        /// <summary>
        /// ItemId is the one numeric key member; it defaults to 0.
        /// </summary>
        [Omg.Types.Key]
        public int ItemId { get; set; } = 0;

        public DradeZa.Feed.ServiceContract.BaseSource Source { get; set; }
        
        public DradeZa.Feed.ServiceContract.StfTime StfTime { get; set; }
        
        public DradeZa.Feed.ServiceContract.QuamemexTimeCode TimeCode { get; set; }
        
        /// <summary>
        /// Status is an enum value, so it is copied by value in the copy constructor and compared
        /// with Equals.
        /// </summary>
        public DradeZa.Feed.ServiceContract.RaceInfoStatusKind Status { get; set; }
        
        public DradeZa.Feed.ServiceContract.BaseRunningTime Clock { get; set; }
        public Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BasePeriod> Periods { get; }
        /// <summary>
        /// Intermediates is the only list here that is Optional and has a setter; it may be null,
        /// and null is treated as different from an empty list in both Equals and GetHashCode.
        /// </summary>
        [Omg.Types.Optional]
        public Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseIntermediate> Intermediates { get; set; }
        public Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseRecords> Records { get; }
        public Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseExtension> Details { get; }

        /// <summary>
        /// Intermediates and Modifier are not set here and stay null, while every other reference
        /// member gets a fresh empty instance.
        /// </summary>
        public RaceInfo()
        {
            Source = (new DradeZa.Feed.ServiceContract.BaseSource());
            StfTime = (new DradeZa.Feed.ServiceContract.StfTime());
            TimeCode = (new DradeZa.Feed.ServiceContract.QuamemexTimeCode());
            // A newly built RaceInfo starts with the UNDEFINED status until a caller sets another.
            Status = (DradeZa.Feed.ServiceContract.RaceInfoStatusKind.UNDEFINED);
            Clock = (new DradeZa.Feed.ServiceContract.BaseRunningTime());
            Periods = (new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BasePeriod>());
            Records = (new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseRecords>());
            Details = (new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseExtension>());
        }
        
        /// <summary>
        /// Every argument, including the four list arguments, is stored as given; a null
        /// Intermediates is accepted since that member is optional.
        /// </summary>
        public RaceInfo(DradeZa.Feed.ServiceContract.BaseSource Source, DradeZa.Feed.ServiceContract.StfTime StfTime, DradeZa.Feed.ServiceContract.QuamemexTimeCode TimeCode, string TournamentNodeId, string ParticipantId, string TypeId, int ItemId, string Modifier, DradeZa.Feed.ServiceContract.RaceInfoStatusKind Status, DradeZa.Feed.ServiceContract.BaseRunningTime Clock, Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BasePeriod> Periods, Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseIntermediate> Intermediates, Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseRecords> Records, Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseExtension> Details)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.TournamentNodeId = TournamentNodeId;
            this.ParticipantId = ParticipantId;
            this.TypeId = TypeId;
            this.ItemId = ItemId;
            this.Modifier = Modifier;
            this.Status = Status;
            this.Clock = Clock;
            this.Periods = Periods;
            this.Intermediates = Intermediates;
            this.Records = Records;
            this.Details = Details;
        }

        /**
         * Copy constructor.
         * @param other Object to be copied.
         */
        public RaceInfo(DradeZa.Feed.ServiceContract.RaceInfo other)
        {
            // On a null argument the key strings keep their empty-string initializers and ItemId
            // stays 0, while all nested values and lists remain null.
            if (other == null) {
                return;
            }
            Source = new DradeZa.Feed.ServiceContract.BaseSource(other.Source);
            StfTime = new DradeZa.Feed.ServiceContract.StfTime(other.StfTime);
            TimeCode = new DradeZa.Feed.ServiceContract.QuamemexTimeCode(other.TimeCode);
            TournamentNodeId = other.TournamentNodeId;
            ParticipantId = other.ParticipantId;
            TypeId = other.TypeId;
            ItemId = other.ItemId;
            Modifier = other.Modifier;
            Status = other.Status;
            // The clock is rebuilt through the BaseRunningTime copy constructor rather than
            // shared.
            Clock = new DradeZa.Feed.ServiceContract.BaseRunningTime(other.Clock);
            Periods = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BasePeriod >(
                other.Periods.Select(element => new DradeZa.Feed.ServiceContract.BasePeriod(element)));
            // Copies Intermediates only when present, so a source with null intermediates yields a
            // copy with null intermediates rather than an empty list.
            if (other.Intermediates != null) {
                Intermediates = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseIntermediate >(
                    other.Intermediates.Select(element => new DradeZa.Feed.ServiceContract.BaseIntermediate(element)));
            }
            Records = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseRecords >(
                other.Records.Select(element => new DradeZa.Feed.ServiceContract.BaseRecords(element)));
            Details = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseExtension >(
                other.Details.Select(element => new DradeZa.Feed.ServiceContract.BaseExtension(element)));
        }

        /**
         * Clone this object.
         * @return A deep copy of this object.
         */
        public object Clone()
        {
            // Returns a new RaceInfo built by the copy constructor.
            return new DradeZa.Feed.ServiceContract.RaceInfo(this);
        }

        /**
         * Compute the hashcode for this object.
         * @return A hashcode for this object. This hashcode is based on the
         * values of the fields.
         */
        public override int GetHashCode()
        {
            // Members are added in declaration-independent but fixed order; Modifier may be null,
            // which HashCode.Add accepts.
            HashCode hash = new HashCode();
            hash.Add(Source);
            hash.Add(StfTime);
            hash.Add(TimeCode);
            hash.Add(TournamentNodeId);
            hash.Add(ParticipantId);
            hash.Add(TypeId);
            hash.Add(ItemId);
            hash.Add(Modifier);
            hash.Add(Status);
            hash.Add(Clock);
            hash.Add(Periods.Count);
            // A present list contributes its count and a missing one contributes -1, so a null
            // list and an empty list hash differently; for example null adds -1 while an empty
            // list adds 0.
            if (Intermediates != null) {
                hash.Add(Intermediates.Count);
            } else {
                hash.Add(-1);
            }
            hash.Add(Records.Count);
            hash.Add(Details.Count);
            return hash.ToHashCode();
        }

        /**
         * Compare to another RaceInfo.
         * @param other Object to be compared.
         * @return true if objects are equal, false otherwise.
         */
        public bool Equals(DradeZa.Feed.ServiceContract.RaceInfo other)
        {
            if (other == null) { return false;  }
            if (object.ReferenceEquals(this, other)) { return true; }
            if (!Source.Equals(other.Source)) {
                return false;
            }
            if (!StfTime.Equals(other.StfTime)) {
                return false;
            }
            if (!TimeCode.Equals(other.TimeCode)) {
                return false;
            }
            if (!TournamentNodeId.Equals(other.TournamentNodeId)) {
                return false;
            }
            if (!ParticipantId.Equals(other.ParticipantId)) {
                return false;
            }
            if (!TypeId.Equals(other.TypeId)) {
                return false;
            }
            // ItemId is an int, so this is a plain numeric comparison.
            if (!ItemId.Equals(other.ItemId)) {
                return false;
            }
            // Modifier is optional, so the null-safe object.Equals is used.
            if (!object.Equals(Modifier, other.Modifier)) {
                return false;
            }
            // Status values match only when they are the same enum member.
            if (!Status.Equals(other.Status)) {
                return false;
            }
            if (!Clock.Equals(other.Clock)) {
                return false;
            }
            if (!Periods.SequenceEqual(other.Periods)) {
                return false;
            }
            // If both sides hold the same reference, including both null, the nested checks are
            // skipped; otherwise exactly one null side makes the objects unequal.
            if (Intermediates != other.Intermediates) {
                if (Intermediates == null || other.Intermediates == null) {
                    return false;
                }
                // Reached only when both lists are non-null and distinct objects, so their
                // elements are compared in order.
                if (!Intermediates.SequenceEqual(other.Intermediates)) {
                    return false;
                }
            }
            if (!Records.SequenceEqual(other.Records)) {
                return false;
            }
            if (!Details.SequenceEqual(other.Details)) {
                return false;
            }

            return true;
        }
        
        /**
         * Check if this object is equal to another Object.
         * @param obj The other object used in the comparison.
         * @return true if the objects are equal, false otherwise.
         */
        public override bool Equals(object obj)
        {
            // Arguments of any other type become null and compare as unequal.
            return Equals(obj as DradeZa.Feed.ServiceContract.RaceInfo);
        }

        /**
         * To assist in debugging.
         */
        public override string ToString()
        {
            // Text comes from the shared RaceInfoSupport instance.
            return DradeZa.Feed.ServiceContract.RaceInfoSupport.Instance.ToString(this);
        }
    }
}
namespace DradeZa.Feed.ServiceContract {
/// <summary>
/// A message describing one record, identified by RecordId, with its holder, performance, optional
/// date, competition and place, related participants and details.
/// </summary>
[StateInfo]
    public class Record : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType
        ,System.ICloneable, System.IEquatable<Record>
    {
        /// <summary>
        /// ParticipantId is optional and starts null, unlike the required strings below, which
        /// start empty.
        /// </summary>
        [Omg.Types.Optional, Omg.Types.Bound(40)]
        public string ParticipantId { get; set; }
        
        public int Order { get; set; } = 0;
        
        [Omg.Types.Optional]
        public DradeZa.Feed.ServiceContract.BaseDateTime EstablishedDate { get; set; }
        
        [Omg.Types.Optional, Omg.Types.Bound(80)]
        public string Competition { get; set; }
        
        [Omg.Types.Optional]
        public DradeZa.Feed.ServiceContract.BasePlace Place { get; set; }
        
        [Omg.Types.Optional, Omg.Types.Bound(80)]
        public string NotEstablishedDescription { get; set; }
        
        [Omg.Types.Optional, Omg.Types.Bound(80)]
        public string BrokenTournamentNodeId { get; set; }
        
        /// <summary>
        /// RecordId is the only member tagged Key in this type.
        /// </summary>
        [Omg.Types.Key, Omg.Types.Bound(60)]
        public string RecordId { get; set; } = string.Empty;
        
        /// <summary>
        /// TournamentNodeId is not a key here but still starts as an empty string, so Equals can
        /// call it directly.
        /// </summary>
        [Omg.Types.Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;
        
        [Omg.Types.Bound(20)]
        public string RecordTypeId { get; set; } = string.Empty;
        
        [Omg.Types.Bound(20)]
        public string Performance { get; set; } = string.Empty;
        
        [Omg.Types.Bound(10)]
        public string SportId { get; set; } = string.Empty;

        public DradeZa.Feed.ServiceContract.BaseSource Source { get; set; }
        
        public DradeZa.Feed.ServiceContract.StfTime StfTime { get; set; }
        
        public DradeZa.Feed.ServiceContract.QuamemexTimeCode TimeCode { get; set; }
        public Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseActor> RelatedParticipants { get; }
        
        /// <summary>
        /// Modifier here is a BaseRecordInformation object, not a string, and it is not optional,
        /// so the default constructor creates one.
        /// </summary>
        public DradeZa.Feed.ServiceContract.BaseRecordInformation Modifier { get; set; }
        public Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseExtension> Details { get; }

        /// <summary>
        /// EstablishedDate and Place are optional and left null; every other nested value and both
        /// lists start as fresh empty instances.
        /// </summary>
        public Record()
        {
            Source = (new DradeZa.Feed.ServiceContract.BaseSource());
            StfTime = (new DradeZa.Feed.ServiceContract.StfTime());
            TimeCode = (new DradeZa.Feed.ServiceContract.QuamemexTimeCode());
            RelatedParticipants = (new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseActor>());
            Modifier = (new DradeZa.Feed.ServiceContract.BaseRecordInformation());
            Details = (new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseExtension>());
        }
        
        /// <summary>
        /// All eighteen arguments are stored as given; RelatedParticipants and Details are kept by
        /// reference.
        /// </summary>
        public Record(DradeZa.Feed.ServiceContract.BaseSource Source, DradeZa.Feed.ServiceContract.StfTime StfTime, DradeZa.Feed.ServiceContract.QuamemexTimeCode TimeCode, string RecordId, string TournamentNodeId, string RecordTypeId, string ParticipantId, Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseActor> RelatedParticipants, int Order, string Performance, DradeZa.Feed.ServiceContract.BaseDateTime EstablishedDate, string Competition, DradeZa.Feed.ServiceContract.BasePlace Place, string SportId, DradeZa.Feed.ServiceContract.BaseRecordInformation Modifier, string NotEstablishedDescription, string BrokenTournamentNodeId, Omg.Types.ISequence<DradeZa.Feed.ServiceContract.BaseExtension> Details)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.RecordId = RecordId;
            this.TournamentNodeId = TournamentNodeId;
            this.RecordTypeId = RecordTypeId;
            this.ParticipantId = ParticipantId;
            this.RelatedParticipants = RelatedParticipants;
            this.Order = Order;
            this.Performance = Performance;
            this.EstablishedDate = EstablishedDate;
            this.Competition = Competition;
            this.Place = Place;
            this.SportId = SportId;
            this.Modifier = Modifier;
            this.NotEstablishedDescription = NotEstablishedDescription;
            this.BrokenTournamentNodeId = BrokenTournamentNodeId;
            this.Details = Details;
        }

        /**
         * Copy constructor.
         * @param other Object to be copied.
         */
        public Record(DradeZa.Feed.ServiceContract.Record other)
        {
            // A null argument leaves only the empty-string defaults and Order at 0; nested values
            // and both lists stay null.
            if (other == null) {
                return;
            }
            Source = new DradeZa.Feed.ServiceContract.BaseSource(other.Source);
            StfTime = new DradeZa.Feed.ServiceContract.StfTime(other.StfTime);
            TimeCode = new DradeZa.Feed.ServiceContract.QuamemexTimeCode(other.TimeCode);
            RecordId = other.RecordId;
            TournamentNodeId = other.TournamentNodeId;
            RecordTypeId = other.RecordTypeId;
            ParticipantId = other.ParticipantId;
            RelatedParticipants = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseActor >(
                other.RelatedParticipants.Select(element => new DradeZa.Feed.ServiceContract.BaseActor(element)));
            Order = other.Order;
            Performance = other.Performance;
            // The optional date is copied only when present, so a null date remains null in the
            // copy.
            if (other.EstablishedDate != null) {
                EstablishedDate = new DradeZa.Feed.ServiceContract.BaseDateTime(other.EstablishedDate);
            }
            Competition = other.Competition;
            // The optional place follows the same rule: copied through its copy constructor only
            // when non-null.
            if (other.Place != null) {
                Place = new DradeZa.Feed.ServiceContract.BasePlace(other.Place);
            }
            SportId = other.SportId;
            // Modifier is required, so it is rebuilt without a null check.
            Modifier = new DradeZa.Feed.ServiceContract.BaseRecordInformation(other.Modifier);
            NotEstablishedDescription = other.NotEstablishedDescription;
            BrokenTournamentNodeId = other.BrokenTournamentNodeId;
            Details = new Renlarex.Types.Sequence<DradeZa.Feed.ServiceContract.BaseExtension >(
                other.Details.Select(element => new DradeZa.Feed.ServiceContract.BaseExtension(element)));
        }

        /**
         * Clone this object.
         * @return A deep copy of this object.
         */
        public object Clone()
        {
            // Returns a new Record built by the copy constructor.
            return new DradeZa.Feed.ServiceContract.Record(this);
        }

        /**
         * Compute the hashcode for this object.
         * @return A hashcode for this object. This hashcode is based on the
         * values of the fields.
         */
        public override int GetHashCode()
        {
            // The two lists contribute only their counts, and the optional members may be null,
            // which HashCode.Add accepts.
            HashCode hash = new HashCode();
            hash.Add(Source);
            hash.Add(StfTime);
            hash.Add(TimeCode);
            hash.Add(RecordId);
            hash.Add(TournamentNodeId);
            hash.Add(RecordTypeId);
            hash.Add(ParticipantId);
            hash.Add(RelatedParticipants.Count);
            hash.Add(Order);
            hash.Add(Performance);
            // EstablishedDate and Place are added as objects, so their own GetHashCode is used
            // when they are present.
            hash.Add(EstablishedDate);
            hash.Add(Competition);
            hash.Add(Place);
            hash.Add(SportId);
            hash.Add(Modifier);
            hash.Add(NotEstablishedDescription);
            hash.Add(BrokenTournamentNodeId);
            hash.Add(Details.Count);
            return hash.ToHashCode();
        }

        /**
         * Compare to another Record.
         * @param other Object to be compared.
         * @return true if objects are equal, false otherwise.
         */
        public bool Equals(DradeZa.Feed.ServiceContract.Record other)
        {
            // Null and same-instance cases are resolved first, before any member is read.
            if (other == null) { return false;  }
            if (object.ReferenceEquals(this, other)) { return true; }
            if (!Source.Equals(other.Source)) {
                return false;
            }
            if (!StfTime.Equals(other.StfTime)) {
                return false;
            }
            if (!TimeCode.Equals(other.TimeCode)) {
                return false;
            }
            if (!RecordId.Equals(other.RecordId)) {
                return false;
            }
            if (!TournamentNodeId.Equals(other.TournamentNodeId)) {
                return false;
            }
            if (!RecordTypeId.Equals(other.RecordTypeId)) {
                return false;
            }
            // ParticipantId is optional, so the null-safe object.Equals decides it: two nulls
            // match, one null does not.
            if (!object.Equals(ParticipantId, other.ParticipantId)) {
                return false;
            }
            if (!RelatedParticipants.SequenceEqual(other.RelatedParticipants)) {
                return false;
            }
            if (!Order.Equals(other.Order)) {
                return false;
            }
            if (!Performance.Equals(other.Performance)) {
                return false;
            }
            // The optional nested date and place are compared through object.Equals, which calls
            // the type's own Equals only when both sides are non-null.
            if (!object.Equals(EstablishedDate, other.EstablishedDate)) {
                return false;
            }
            if (!object.Equals(Competition, other.Competition)) {
                return false;
            }
            if (!object.Equals(Place, other.Place)) {
                return false;
            }
            if (!SportId.Equals(other.SportId)) {
                return false;
            }
            // Modifier is required and is compared by calling its Equals directly.
            if (!Modifier.Equals(other.Modifier)) {
                return false;
            }
            if (!object.Equals(NotEstablishedDescription, other.NotEstablishedDescription)) {
                return false;
            }
            if (!object.Equals(BrokenTournamentNodeId, other.BrokenTournamentNodeId)) {
                return false;
            }
            if (!Details.SequenceEqual(other.Details)) {
                return false;
            }

            return true;
        }
        
        /**
         * Check if this object is equal to another Object.
         * @param obj The other object used in the comparison.
         * @return true if the objects are equal, false otherwise.
         */
        public override bool Equals(object obj)
        {
            // Any non-Record argument becomes null through the as cast and so compares as unequal.
            return Equals(obj as DradeZa.Feed.ServiceContract.Record);
        }

        /**
         * To assist in debugging.
         */
        public override string ToString()
        {
            // Formatting is delegated to the shared RecordSupport instance.
            return DradeZa.Feed.ServiceContract.RecordSupport.Instance.ToString(this);
        }
    }
}
namespace DradeZa.Feed.ServiceContract {
/// <summary>
/// A small message naming a record category by id, name and order, with no lists.
/// </summary>
[StateInfo]
    public class RecordCategory : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType
        ,System.ICloneable, System.IEquatable<RecordCategory>
    {
        [Omg.Types.Key, Omg.Types.Bound(40)]
        public string RecordCategoryId { get; set; } = string.Empty;
        
        [Omg.Types.Bound(80)]
        public string Name { get; set; } = string.Empty;
        
        public int Order { get; set; } = 0;

        public DradeZa.Feed.ServiceContract.BaseSource Source { get; set; }
        
        public DradeZa.Feed.ServiceContract.StfTime StfTime { get; set; }
        
        public DradeZa.Feed.ServiceContract.QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// Only the three nested values are created here; the string members keep their
        /// empty-string initializers and Order stays 0.
        /// </summary>
        public RecordCategory()
        {
            Source = (new DradeZa.Feed.ServiceContract.BaseSource());
            StfTime = (new DradeZa.Feed.ServiceContract.StfTime());
            TimeCode = (new DradeZa.Feed.ServiceContract.QuamemexTimeCode());
        }
        
        /// <summary>
        /// Stores the given values as they are, with no copying of the nested objects.
        /// </summary>
        public RecordCategory(DradeZa.Feed.ServiceContract.BaseSource Source, DradeZa.Feed.ServiceContract.StfTime StfTime, DradeZa.Feed.ServiceContract.QuamemexTimeCode TimeCode, string RecordCategoryId, string Name, int Order)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.RecordCategoryId = RecordCategoryId;
            this.Name = Name;
            this.Order = Order;
        }

        /**
         * Copy constructor.
         * @param other Object to be copied.
         */
        public RecordCategory(DradeZa.Feed.ServiceContract.RecordCategory other)
        {
            // A null argument leaves Source, StfTime and TimeCode null while the strings stay
            // empty and Order stays 0.
            if (other == null) {
                return;
            }
            Source = new DradeZa.Feed.ServiceContract.BaseSource(other.Source);
            StfTime = new DradeZa.Feed.ServiceContract.StfTime(other.StfTime);
            TimeCode = new DradeZa.Feed.ServiceContract.QuamemexTimeCode(other.TimeCode);
            RecordCategoryId = other.RecordCategoryId;
            Name = other.Name;
            Order = other.Order;
        }

        /**
         * Clone this object.
         * @return A deep copy of this object.
         */
        public object Clone()
        {
            // Returns a new RecordCategory built by the copy constructor.
            return new DradeZa.Feed.ServiceContract.RecordCategory(this);
        }

        /**
         * Compute the hashcode for this object.
         * @return A hashcode for this object. This hashcode is based on the
         * values of the fields.
         */
        public override int GetHashCode()
        {
            // Every member is hashed by value here, since this type has no lists to reduce to a
            // count.
            HashCode hash = new HashCode();
            hash.Add(Source);
            hash.Add(StfTime);
            hash.Add(TimeCode);
            hash.Add(RecordCategoryId);
            hash.Add(Name);
            hash.Add(Order);
            return hash.ToHashCode();
        }

        /**
         * Compare to another RecordCategory.
         * @param other Object to be compared.
         * @return true if objects are equal, false otherwise.
         */
        public bool Equals(DradeZa.Feed.ServiceContract.RecordCategory other)
        {
            // A null argument is never equal, and the same instance always is.
            if (other == null) { return false;  }
            if (object.ReferenceEquals(this, other)) { return true; }
            if (!Source.Equals(other.Source)) {
                return false;
            }
            if (!StfTime.Equals(other.StfTime)) {
                return false;
            }
            if (!TimeCode.Equals(other.TimeCode)) {
                return false;
            }
            if (!RecordCategoryId.Equals(other.RecordCategoryId)) {
                return false;
            }
            // Name is compared ordinally, so names differing only in case count as different.
            if (!Name.Equals(other.Name)) {
                return false;
            }
            if (!Order.Equals(other.Order)) {
                return false;
            }

            return true;
        }
        
        /**
         * Check if this object is equal to another Object.
         * @param obj The other object used in the comparison.
         * @return true if the objects are equal, false otherwise.
         */
        public override bool Equals(object obj)
        {
            // Non-RecordCategory arguments compare as unequal via the null from the as cast.
            return Equals(obj as DradeZa.Feed.ServiceContract.RecordCategory);
        }

        /**
         * To assist in debugging.
         */
        public override string ToString()
        {
            // Text is produced by the shared RecordCategorySupport instance.
            return DradeZa.Feed.ServiceContract.RecordCategorySupport.Instance.ToString(this);
        }
    }
}
