/*
 * Holds one competitor's result: an optional rank, several short optional text fields, flags,
 * nested scoring and timing, and collections of record markers, pool standings, judged elements
 * and extension details. The parameterless constructor creates the three required collections
 * empty, while PoolStanding starts null. The copy constructor deep-copies nested objects and
 * collection elements, and Clone relies on it. Equals compares collections element by element, but
 * GetHashCode uses only their counts, so hashing stays cheap while equal results still hash alike.
 * The BaseResultSupport singleton produces the text form.
 */
using System;
using System.Linq;
using Omg.Types;
using Renlarex.Types;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// class BaseResult
    /// </summary>
    public class BaseResult : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<BaseResult>
    {
        /// <summary>
        /// BaseResult
        /// </summary>
        public BaseResult()
        {
            // RecordIndicators, JudgedElements and Details are get-only, so they can only be set
            // in a constructor; creating them here lets callers add to them without a null check.
            this.RecordIndicators = new Sequence<DradeZa.Feed.ServiceContract.BaseRecord>();
            this.JudgedElements = new Sequence<DradeZa.Feed.ServiceContract.BaseElement>();
            this.Details = new Sequence<DradeZa.Feed.ServiceContract.BaseExtension>();
        }
        /// <summary>
        /// Every argument is stored as passed, and the collections are kept by reference, so later
        /// changes to a caller's sequence show up in this result.
        /// </summary>
        public BaseResult(DradeZa.Feed.ServiceContract.BaseRank Rank,System.String Result,System.String Difference,ISequence<DradeZa.Feed.ServiceContract.BaseRecord> RecordIndicators,System.String QualificationMark,System.String IRM,System.String WLT,System.String ResultCode,System.Nullable<int> Movement,int Order,ISequence<DradeZa.Feed.ServiceContract.BasePool> PoolStanding,ISequence<DradeZa.Feed.ServiceContract.BaseElement> JudgedElements,bool IsDiscarded,bool IsPending,bool IsOnField,bool IsCurrentGoalKeeper,System.String Arrive,System.String Penalty,System.String Value,System.String Speed,System.String Move,System.String Card,DradeZa.Feed.ServiceContract.BaseScoring Scoring,DradeZa.Feed.ServiceContract.BaseTiming Timing,ISequence<DradeZa.Feed.ServiceContract.BaseExtension> Details)
        {
            this.Rank = Rank;
            this.Result = Result;
            this.Difference = Difference;
            this.RecordIndicators = RecordIndicators;
            this.QualificationMark = QualificationMark;
            this.IRM = IRM;
            this.WLT = WLT;
            this.ResultCode = ResultCode;
            this.Movement = Movement;
            this.Order = Order;
            this.PoolStanding = PoolStanding;
            this.JudgedElements = JudgedElements;
            this.IsDiscarded = IsDiscarded;
            this.IsPending = IsPending;
            this.IsOnField = IsOnField;
            this.IsCurrentGoalKeeper = IsCurrentGoalKeeper;
            this.Arrive = Arrive;
            this.Penalty = Penalty;
            this.Value = Value;
            this.Speed = Speed;
            this.Move = Move;
            this.Card = Card;
            this.Scoring = Scoring;
            this.Timing = Timing;
            this.Details = Details;
        }

        public BaseResult(DradeZa.Feed.ServiceContract.BaseResult other)
        {
            // A null source returns before any member is assigned.
            if (other == null) return;
            // Rank, Scoring and Timing are copied through their own copy constructors only when
            // present; a missing one stays null in the copy.
            if (other.Rank != null) this.Rank = new DradeZa.Feed.ServiceContract.BaseRank(other.Rank);
            this.Result = other.Result;
            this.Difference = other.Difference;
            // Each BaseRecord is copied into a new sequence, so changing a marker in the copy
            // leaves the source untouched. The source's RecordIndicators, JudgedElements and
            // Details are enumerated without a null check, so all three must be non-null.
            this.RecordIndicators = new Sequence<DradeZa.Feed.ServiceContract.BaseRecord>(other.RecordIndicators.Select(element => new DradeZa.Feed.ServiceContract.BaseRecord(element)));
            this.QualificationMark = other.QualificationMark;
            this.IRM = other.IRM;
            this.WLT = other.WLT;
            this.ResultCode = other.ResultCode;
            this.Movement = other.Movement;
            this.Order = other.Order;
            // A null PoolStanding stays null rather than becoming empty, which keeps the
            // null-versus-empty distinction that Equals and GetHashCode rely on.
            if (other.PoolStanding != null) this.PoolStanding = new Sequence<DradeZa.Feed.ServiceContract.BasePool>(other.PoolStanding.Select(element => new DradeZa.Feed.ServiceContract.BasePool(element)));
            this.JudgedElements = new Sequence<DradeZa.Feed.ServiceContract.BaseElement>(other.JudgedElements.Select(element => new DradeZa.Feed.ServiceContract.BaseElement(element)));
            this.IsDiscarded = other.IsDiscarded;
            this.IsPending = other.IsPending;
            this.IsOnField = other.IsOnField;
            this.IsCurrentGoalKeeper = other.IsCurrentGoalKeeper;
            this.Arrive = other.Arrive;
            this.Penalty = other.Penalty;
            this.Value = other.Value;
            this.Speed = other.Speed;
            this.Move = other.Move;
            this.Card = other.Card;
            if (other.Scoring != null) this.Scoring = new DradeZa.Feed.ServiceContract.BaseScoring(other.Scoring);
            if (other.Timing != null) this.Timing = new DradeZa.Feed.ServiceContract.BaseTiming(other.Timing);
            this.Details = new Sequence<DradeZa.Feed.ServiceContract.BaseExtension>(other.Details.Select(element => new DradeZa.Feed.ServiceContract.BaseExtension(element)));
        }

        public object Clone()
        {
            // The clone is a deep copy as built by the copy constructor; strings are shared, which
            // is harmless because they are immutable.
            return new DradeZa.Feed.ServiceContract.BaseResult(this);
        }

        public override int GetHashCode()
        {
            var hashCode = new HashCode();
            // Rank, Scoring and Timing hash through their own GetHashCode overrides, and a null
            // one adds a fixed value.
            hashCode.Add(Rank);
            hashCode.Add(Result);
            hashCode.Add(Difference);
            // Only the count of each collection is hashed. Two results with one marker each but
            // different marker contents share a hash, and Equals still tells them apart.
            hashCode.Add(RecordIndicators.Count);
            hashCode.Add(QualificationMark);
            hashCode.Add(IRM);
            hashCode.Add(WLT);
            hashCode.Add(ResultCode);
            hashCode.Add(Movement);
            hashCode.Add(Order);
            // The -1 keeps a null PoolStanding from hashing like an empty one, which would add 0.
            if (PoolStanding != null) hashCode.Add(PoolStanding.Count);
            else hashCode.Add(-1);
            hashCode.Add(JudgedElements.Count);
            hashCode.Add(IsDiscarded);
            hashCode.Add(IsPending);
            hashCode.Add(IsOnField);
            hashCode.Add(IsCurrentGoalKeeper);
            hashCode.Add(Arrive);
            hashCode.Add(Penalty);
            hashCode.Add(Value);
            hashCode.Add(Speed);
            hashCode.Add(Move);
            hashCode.Add(Card);
            hashCode.Add(Scoring);
            hashCode.Add(Timing);
            hashCode.Add(Details.Count);
            return hashCode.ToHashCode();
        }

        public bool Equals(DradeZa.Feed.ServiceContract.BaseResult other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // The static Equals is used for nullable and reference members, so null matches only
            // null. Rank, Scoring and Timing then compare by their own value equality.
            return Equals(Rank, other.Rank) &&
                Equals(Result, other.Result) &&
                Equals(Difference, other.Difference) &&
                System.Linq.Enumerable.SequenceEqual(RecordIndicators, other.RecordIndicators) &&
                Equals(QualificationMark, other.QualificationMark) &&
                Equals(IRM, other.IRM) &&
                Equals(WLT, other.WLT) &&
                Equals(ResultCode, other.ResultCode) &&
                Equals(Movement, other.Movement) &&
                Order.Equals(other.Order) &&
                (
                ReferenceEquals(PoolStanding, other.PoolStanding) ||
                PoolStanding != null &&
                other.PoolStanding != null &&
                System.Linq.Enumerable.SequenceEqual(PoolStanding, other.PoolStanding)
                ) &&
                System.Linq.Enumerable.SequenceEqual(JudgedElements, other.JudgedElements) &&
                IsDiscarded.Equals(other.IsDiscarded) &&
                IsPending.Equals(other.IsPending) &&
                IsOnField.Equals(other.IsOnField) &&
                IsCurrentGoalKeeper.Equals(other.IsCurrentGoalKeeper) &&
                Equals(Arrive, other.Arrive) &&
                Equals(Penalty, other.Penalty) &&
                Equals(Value, other.Value) &&
                Equals(Speed, other.Speed) &&
                Equals(Move, other.Move) &&
                Equals(Card, other.Card) &&
                Equals(Scoring, other.Scoring) &&
                Equals(Timing, other.Timing) &&
                System.Linq.Enumerable.SequenceEqual(Details, other.Details);
        }

        public override bool Equals(object obj)
        {
            // An object of another type becomes null and so compares unequal.
            return Equals(obj as DradeZa.Feed.ServiceContract.BaseResult);
        }

        /// <summary>
        /// property Rank
        /// </summary>
        [Optional]
        public DradeZa.Feed.ServiceContract.BaseRank Rank { get; set;}

        /// <summary>
        /// property Result
        /// </summary>
        [Optional]
        [Bound(12)]
        public System.String Result { get; set;}

        /// <summary>
        /// property Difference
        /// </summary>
        [Optional]
        [Bound(12)]
        public System.String Difference { get; set;}

        /// <summary>
        /// property RecordIndicators
        /// </summary>
        public ISequence<DradeZa.Feed.ServiceContract.BaseRecord> RecordIndicators { get; }

        /// <summary>
        /// property QualificationMark
        /// </summary>
        [Optional]
        [Bound(10)]
        public System.String QualificationMark { get; set;}

        /// <summary>
        /// property IRM
        /// </summary>
        [Optional]
        [Bound(10)]
        public System.String IRM { get; set;}

        /// <summary>
        /// property WLT
        /// </summary>
        [Optional]
        [Bound(3)]
        public System.String WLT { get; set;}

        /// <summary>
        /// property ResultCode
        /// </summary>
        [Optional]
        [Bound(10)]
        public System.String ResultCode { get; set;}

        /// <summary>
        /// property Movement
        /// </summary>
        [Optional]
        public System.Nullable<int> Movement { get; set;}

        /// <summary>
        /// property Order
        /// </summary>
        [Key]
        public System.Int32 Order { get; set;}

        /// <summary>
        /// property PoolStanding
        /// </summary>
        [Optional]
        public ISequence<DradeZa.Feed.ServiceContract.BasePool> PoolStanding { get; set;}

        /// <summary>
        /// property JudgedElements
        /// </summary>
        public ISequence<DradeZa.Feed.ServiceContract.BaseElement> JudgedElements { get; }

        /// <summary>
        /// property IsDiscarded
        /// </summary>
        public System.Boolean IsDiscarded { get; set;}

        /// <summary>
        /// property IsPending
        /// </summary>
        public System.Boolean IsPending { get; set;}

        /// <summary>
        /// property IsOnField
        /// </summary>
        public System.Boolean IsOnField { get; set;}

        /// <summary>
        /// property IsCurrentGoalKeeper
        /// </summary>
        public System.Boolean IsCurrentGoalKeeper { get; set;}

        /// <summary>
        /// property Arrive
        /// </summary>
        [Optional]
        [Bound(10)]
        public System.String Arrive { get; set;}

        /// <summary>
        /// property Penalty
        /// </summary>
        [Optional]
        [Bound(10)]
        public System.String Penalty { get; set;}

        /// <summary>
        /// property Value
        /// </summary>
        [Optional]
        [Bound(12)]
        public System.String Value { get; set;}

        /// <summary>
        /// property Speed
        /// </summary>
        [Optional]
        [Bound(10)]
        public System.String Speed { get; set;}

        /// <summary>
        /// property Move
        /// </summary>
        [Optional]
        [Bound(10)]
        public System.String Move { get; set;}

        /// <summary>
        /// property Card
        /// </summary>
        [Optional]
        [Bound(10)]
        public System.String Card { get; set;}

        /// <summary>
        /// property Scoring
        /// </summary>
        [Optional]
        public DradeZa.Feed.ServiceContract.BaseScoring Scoring { get; set;}

        /// <summary>
        /// property Timing
        /// </summary>
        [Optional]
        public DradeZa.Feed.ServiceContract.BaseTiming Timing { get; set;}

        /// <summary>
        /// property Details
        /// </summary>
        public ISequence<DradeZa.Feed.ServiceContract.BaseExtension> Details { get; }

        /// <summary>
        /// Returns a System.String that represents the current type
        /// </summary>
        /// <returns>A System.String that represents the current type</returns>
        public override System.String ToString()
        {
            // The text form is built by the BaseResultSupport singleton, not from the members
            // here.
            return DradeZa.Feed.ServiceContract.BaseResultSupport.Instance.ToString(this);
        }
    }
}
