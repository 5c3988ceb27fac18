using System;
using Omg.Types;
using Renlarex.Types;
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Specifies how to match a competitor with data in a Performance or PerformanceSequence.
    /// This decouples the results list from the program. A given pogram item can have
    /// effectively have multiple results lists associated with it.
    /// <p>
    /// An explicly ordered competitor results object. The competitorId and order combine to form the key of the object.
    /// The order attribute should be a positive integer.
    /// </p><p>
    /// The order indicates the ranked position of a competitor
    /// in a multi-plateau competition
    /// We shoud call what is visualized to viewers as competitor ranking something else than placing.
    /// The term "placing" is better used for the internal structure
    /// of this protocol for this object (<c>BaseCompetitorPerformance</c>).
    /// - Placing only becomes valid when a PerformanceAssembly hits a triggering status
    /// i.e.: COMPLETE, and PROVISIONAL_RESULTS, OFFICIAL_RESULTS
    /// (depending on how-you-config what statuses triggers
    /// the calculation of the order).
    /// - The "placing" can either depend on the scores of the athletes,
    /// or be a configurable competition item level setting i.e.
    /// if there are competitors that have mutiple competitorId
    /// but should be ranked as in the same position..
    /// (for these latter cases we should consider deprecating
    /// and push taking this into account to SPS's clients).
    /// At the end of the day operator can override in
    /// SPTS (SPSCompetitionEditor or GJ-ResultOperatorTool)
    /// </p>
    /// </summary>
    [RealTime]
    public class Performance : IDataTransportType, ICloneable, IEquatable<Performance>
    {
        /// <summary>
        /// Defines the stateful portion of the data analogous to <c>BaseItem</c>
        /// on SPTS.
        /// </summary>
        [Key]
        [Bound(80)]
        public string ItemId { get; set; } = string.Empty;
        /// <summary>
        /// <p>
        /// In the SPS "triplet" model the model will have contains/contained-by
        /// relationships managed by another parallel but independent mapper.
        /// The itemId portion of the triplet will associate a competitor
        /// result with a venue, a contest, a game, or leg of a game.
        /// This can happen after a Competitor has been assigned to a seeding,
        /// position of a stage, etc.
        /// The consolidated scoring for this item will then appear as
        /// a CompetitorScore association for the (itemId, competitorId) pair.
        /// </p>
        /// <p>
        /// It is an error to publish a Performance object in which
        /// one of the competitor scores doesn't have a tournamentNodeId.
        /// </p>
        /// </summary>
        [Key]
        [Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;
        /// <summary>
        /// Holds the provider (and ultimately-displayer)
        /// of competition results.
        /// 
        /// The ordering of this sequence is the expected presentation
        /// sequence of the results string. In DradeZa this 
        /// indicates the order of the lanes.
        /// </summary>
        public ISequence<BaseCompetitorPerformance> CompetitorPerformances { get; }
        public BaseSource Source { get; set; }
        public StfTime StfTime { get; set; }
        /// <summary>
        /// Unlike the other records here, TimeCode is optional. The parameterless constructor
        /// leaves it null, and the copy, hash and equality code all allow for that.
        /// </summary>
        [Optional]
        public QuamemexTimeCode TimeCode { get; set; }

        /// <summary>
        /// Only Source, StfTime and an empty CompetitorPerformances are created. ItemId and
        /// TournamentNodeId start empty from their initializers, and TimeCode stays null.
        /// </summary>
        public Performance()
        {
            Source = new BaseSource();
            StfTime = new StfTime();
            CompetitorPerformances = new Sequence<BaseCompetitorPerformance>();
        }
        /// <summary>
        /// The id parameters come as TournamentNodeId then ItemId, the reverse of the property
        /// order, so positional calls must follow this parameter list.
        /// </summary>
        public Performance(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, string TournamentNodeId, string ItemId, ISequence<BaseCompetitorPerformance> CompetitorPerformances)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.TournamentNodeId = TournamentNodeId;
            this.ItemId = ItemId;
            this.CompetitorPerformances = CompetitorPerformances;
        }
        /// <summary>
        /// A null source returns early, leaving both keys empty and every other member null.
        /// </summary>
        public Performance(Performance other)
        {
            if (other == null)
            {
                return;
            }
            Source = new BaseSource(other.Source);
            StfTime = new StfTime(other.StfTime);
            // TimeCode is copied only when present. Otherwise the copy keeps null, matching the
            // source.
            if (other.TimeCode != null)
            {
                TimeCode = new QuamemexTimeCode(other.TimeCode);
            }
            TournamentNodeId = other.TournamentNodeId;
            ItemId = other.ItemId;
            // The copy keeps the element order, which carries the presentation order of the
            // results.
            CompetitorPerformances = new Sequence<BaseCompetitorPerformance>(
                other.CompetitorPerformances.Select(element => new BaseCompetitorPerformance(element)));
        }
        public object Clone()
        {
            return new Performance(this);
        }

        /// <summary>
        /// HashCode.Add accepts a null TimeCode. CompetitorPerformances adds only its count, which
        /// still keeps equal instances hashing alike.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(Source);
            hash.Add(StfTime);
            hash.Add(TimeCode);
            hash.Add(TournamentNodeId);
            hash.Add(ItemId);
            hash.Add(CompetitorPerformances.Count);
            return hash.ToHashCode();
        }
        public bool Equals(Performance other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Object.Equals lets two absent TimeCodes match. SequenceEqual makes result order part
            // of equality, so the same competitors in another lane order are unequal.
            return Source.Equals(other.Source)
            && StfTime.Equals(other.StfTime)
            && Object.Equals(TimeCode, other.TimeCode)
            && TournamentNodeId.Equals(other.TournamentNodeId)
            && ItemId.Equals(other.ItemId)
            && CompetitorPerformances.SequenceEqual(other.CompetitorPerformances);
        }
        public override bool Equals(Object obj)
        {
            return Equals(obj as Performance);
        }
        public override string ToString()
        {
            return PerformanceSupport.Instance.ToString(this);
        }
    }

}
