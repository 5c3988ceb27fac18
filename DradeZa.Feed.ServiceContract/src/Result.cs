/*
 * Holds one result record, with its type, type modifier, status and three ordered lists of
 * complete results, periods and extension details, beside the Source, StfTime and TimeCode header
 * values. The list properties are get-only, so they are set once in a constructor and then filled
 * in place. The copy constructor, used by Clone, rebuilds every header value, the status and each
 * list element. Equals compares the lists element by element, while GetHashCode adds only their
 * lengths.
 */
namespace DradeZa.Feed.ServiceContract
{
    using System.Linq;
    using Omg.Types;
    using Renlarex.Dds.Core;
    using Renlarex.Types;

    [StateInfo]
    public class Result : DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.IDataTransportType, System.ICloneable, System.IEquatable<Result>
    {
        public BaseSource Source { get; set; }

        public StfTime StfTime { get; set; }

        public QuamemexTimeCode TimeCode { get; set; }

        [Key]
        [Bound(100)]
        public string ResultId { get; set; } = string.Empty;

        public ResultTypeKind Type { get; set; }

        [Bound(20)]
        public string TypeModifier { get; set; } = string.Empty;

        public BaseXOfY Status { get; set; }

        /// <summary>
        /// Get-only, so callers add or remove elements through the sequence itself; only a
        /// constructor can replace the list.
        /// </summary>
        public ISequence<BaseCompleteResult> Results { get; }

        public ISequence<BasePeriod> Periods { get; }

        public ISequence<BaseExtension> Details { get; }

        /// <summary>
        /// Starts every list empty and every nested value new, so Equals and the Count calls in
        /// GetHashCode work on a fresh instance.
        /// </summary>
        public Result()
        {
            this.Source = new BaseSource();
            this.StfTime = new StfTime();
            this.TimeCode = new QuamemexTimeCode();
            this.Type = ResultTypeKind.UNDEFINED;
            this.Status = new BaseXOfY();
            this.Results = new Renlarex.Types.Sequence<BaseCompleteResult>();
            this.Periods = new Renlarex.Types.Sequence<BasePeriod>();
            this.Details = new Renlarex.Types.Sequence<BaseExtension>();

        }

        /// <summary>
        /// The three sequences passed in become the properties themselves, not copies, so later
        /// edits to them by the caller show up here.
        /// </summary>
        public Result(
            BaseSource Source,
            StfTime StfTime,
            QuamemexTimeCode TimeCode,
            string ResultId,
            ResultTypeKind Type,
            string TypeModifier,
            BaseXOfY Status,
            ISequence<BaseCompleteResult> Results,
            ISequence<BasePeriod> Periods,
            ISequence<BaseExtension> Details)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.ResultId = ResultId;
            this.Type = Type;
            this.TypeModifier = TypeModifier;
            this.Status = Status;
            this.Results = Results;
            this.Periods = Periods;
            this.Details = Details;
        }

        public Result(Result other)
        {
            // On null the body returns early, so the three lists, Status and the header values
            // stay null, and only ResultId and TypeModifier hold empty strings.
            if (other == null)
            {
                return;
            }

            this.Source = new BaseSource(other.Source);
            this.StfTime = new StfTime(other.StfTime);
            this.TimeCode = new QuamemexTimeCode(other.TimeCode);
            this.ResultId = other.ResultId;
            this.Type = other.Type;
            this.TypeModifier = other.TypeModifier;
            this.Status = new BaseXOfY(other.Status);
            // Each element is rebuilt with its own copy constructor, so the new sequence holds new
            // elements in the same order as the source.
            this.Results = new Renlarex.Types.Sequence<BaseCompleteResult>(other.Results.Select(element => new BaseCompleteResult(element)));
            this.Periods = new Renlarex.Types.Sequence<BasePeriod>(other.Periods.Select(element => new BasePeriod(element)));
            this.Details = new Renlarex.Types.Sequence<BaseExtension>(other.Details.Select(element => new BaseExtension(element)));
        }

        public object Clone()
        {
            return new Result(this);
        }

        public override int GetHashCode()
        {
            System.HashCode hashCode = new System.HashCode();
            hashCode.Add(this.Source);
            hashCode.Add(this.StfTime);
            hashCode.Add(this.TimeCode);
            hashCode.Add(this.ResultId);
            hashCode.Add(this.Type);
            hashCode.Add(this.TypeModifier);
            hashCode.Add(this.Status);
            // Only list lengths are hashed, so two results that differ only in one period's
            // contents, each with 2 periods, hash alike but are not equal; this keeps equal
            // instances on equal hashes.
            hashCode.Add(this.Results.Count);
            hashCode.Add(this.Periods.Count);
            hashCode.Add(this.Details.Count);

            return hashCode.ToHashCode();
        }

        public bool Equals(Result other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // SequenceEqual matches elements pairwise in order, so [A, B] and [B, A] differ even
            // though both add a count of 2 to the hash; the string ids compare ordinally.
            return
                this.Source.Equals(other.Source)
            &&
                this.StfTime.Equals(other.StfTime)
            &&
                this.TimeCode.Equals(other.TimeCode)
            &&
                this.ResultId.Equals(other.ResultId)
            &&
                this.Type.Equals(other.Type)
            &&
                this.TypeModifier.Equals(other.TypeModifier)
            &&
                this.Status.Equals(other.Status)
            &&
                this.Results.SequenceEqual(other.Results)
            &&
                this.Periods.SequenceEqual(other.Periods)
            &&
                this.Details.SequenceEqual(other.Details);
        }

        public override bool Equals(object obj)
        {
            // The as cast turns any non-Result argument into null, which the typed Equals answers
            // with false.
            return this.Equals(obj as Result);
        }

        public override string ToString()
        {
            return ResultSupport.Instance.ToString(this);
        }
    }

}
