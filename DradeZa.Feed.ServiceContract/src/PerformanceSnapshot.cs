using System;
using Omg.Types;
using Renlarex.Types;
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Defines a series of results snapshots for a program item. A program item has only one 
    /// "current" score while a  record can have a 0..N competitor-athlete scores.
    /// 
    /// <p> 
    /// This sequence references contextual reference date enabling the representation of other scores
    /// such as: <ul>
    /// <li>'live'/unofficial results to the acutal winner, </li>
    /// <li> interim results</li>
    /// <li>B-final results</li>
    /// <li>alternative/historic ranking'</li>
    /// <li> snapshots such as at the-end-of-the set in Tennis where, {SetScores}.</li>
    /// <li> in Short-Track Speed Skating, laps-till-winner snapshots due to penalties.
    /// Ultimately we will push to fill the slot in this protocol where someone can not 
    /// should be displayed, and this will then be reflected in SPTS.</li>
    /// </ul>
    /// </p>
    /// <p>
    /// A performanceSnapshot object can reference more
    /// than one tournamentNodeId. Which is very useful for games 
    /// where the snapshots span over 2 or more games,
    /// i.e. TennisPoint
    /// </p>
    /// <p>
    /// Or if the context of a SPS program item is a stage-row
    /// should reference: stage, round, row-group; 
    /// note that if stage is referenced, rowgroup must also be referenced, 
    /// or else the scores have stage-level contexts, typically scores 
    /// that would change between rounds of a stage, i.e.: University Gymnastic has allowed athletes 
    /// to retake exercises in Apparatus Final round challengin 
    /// the apparatus qualification round 
    /// scores of that exercises of the athletes.
    /// if rowgroup not set
    /// </p>
    /// <p>
    /// What if the score are at competition context or quali-sub-system?
    /// i.e. a country-ranking-score? 
    /// easy solution: a rowgroup with no stage connections mayyybe, 
    /// requires tests, may also work for competition level
    /// rowgroups, we haven't tested.
    /// The correct solution would be to have a 'boundToContext' 
    /// field in the schema for this Snapshot.
    /// We still don't have a 
    /// TClient use-case so we don't know when this would be needed.
    /// </p>
    /// </summary>
    [StateInfo]
    public class PerformanceSnapshot : IDataTransportType, ICloneable, IEquatable<PerformanceSnapshot>
    {
        /// <summary>
        /// 
        /// A tournamentNodeId references in SPS a distinct venue, an SPS contest, an SPS game, 
        /// 
        /// An athlete's result in a 'performanceSnapshot' or a prev
        /// </summary>
        [Key]
        [Bound(80)]
        public string TournamentNodeId { get; set; } = string.Empty;
        /// <summary>
        /// zero or more snapshots.
        /// 
        /// The claim of this protocol is that the operation is idempotent as a PerformanceSequence
        /// indicates. If one PerformanceSnapshot object contains a definition of a performanceSnapshotId,
        /// all of the old values are removed, thereby supporting the typical operator action of correcting
        /// an error and republishing the whole score.
        /// </summary>
        [Key]
        [Bound(40)]
        public string PerformanceSnapshotId { get; set; } = string.Empty;
        /// <summary>
        /// Get-only, so only a constructor sets it. It starts empty in the parameterless
        /// constructor.
        /// </summary>
        public ISequence<BaseCompetitorPerformance> CompetitorPerformances { get; }
        public BaseSource Source { get; set; }
        public StfTime StfTime { get; set; }
        /// <summary>
        /// TimeCode is required here and created by the parameterless constructor. Timestamp is
        /// optional and starts null.
        /// </summary>
        public QuamemexTimeCode TimeCode { get; set; }
        [Optional]
        public BaseDateTime Timestamp { get; set; }

        /// <summary>
        /// Both keys, TournamentNodeId and PerformanceSnapshotId, start empty. Together they
        /// identify one snapshot, so snapshots under the same node must differ in
        /// PerformanceSnapshotId.
        /// </summary>
        public PerformanceSnapshot()
        {
            Source = new BaseSource();
            StfTime = new StfTime();
            TimeCode = new QuamemexTimeCode();
            CompetitorPerformances = new Sequence<BaseCompetitorPerformance>();
        }
        /// <summary>
        /// References are stored as passed, including a null Timestamp and the caller's sequence.
        /// </summary>
        public PerformanceSnapshot(BaseSource Source, StfTime StfTime, QuamemexTimeCode TimeCode, string TournamentNodeId, string PerformanceSnapshotId, BaseDateTime Timestamp, ISequence<BaseCompetitorPerformance> CompetitorPerformances)
        {
            this.Source = Source;
            this.StfTime = StfTime;
            this.TimeCode = TimeCode;
            this.TournamentNodeId = TournamentNodeId;
            this.PerformanceSnapshotId = PerformanceSnapshotId;
            this.Timestamp = Timestamp;
            this.CompetitorPerformances = CompetitorPerformances;
        }
        /// <summary>
        /// A null source returns early, leaving both keys empty and every other member null.
        /// </summary>
        public PerformanceSnapshot(PerformanceSnapshot other)
        {
            if (other == null)
            {
                return;
            }
            Source = new BaseSource(other.Source);
            StfTime = new StfTime(other.StfTime);
            TimeCode = new QuamemexTimeCode(other.TimeCode);
            TournamentNodeId = other.TournamentNodeId;
            PerformanceSnapshotId = other.PerformanceSnapshotId;
            // Timestamp is copied only when present, so an absent timestamp stays absent in the
            // copy.
            if (other.Timestamp != null)
            {
                Timestamp = new BaseDateTime(other.Timestamp);
            }
            // Element order is preserved, and each competitor performance is rebuilt through its
            // copy constructor.
            CompetitorPerformances = new Sequence<BaseCompetitorPerformance>(
                other.CompetitorPerformances.Select(element => new BaseCompetitorPerformance(element)));
        }
        public object Clone()
        {
            return new PerformanceSnapshot(this);
        }

        /// <summary>
        /// A null Timestamp hashes without throwing. The sequence adds only its count, which keeps
        /// equal snapshots hashing alike.
        /// </summary>
        public override int GetHashCode()
        {
            var hash = new HashCode();
            hash.Add(Source);
            hash.Add(StfTime);
            hash.Add(TimeCode);
            hash.Add(TournamentNodeId);
            hash.Add(PerformanceSnapshotId);
            hash.Add(Timestamp);
            hash.Add(CompetitorPerformances.Count);
            return hash.ToHashCode();
        }
        public bool Equals(PerformanceSnapshot other)
        {
            if (other == null)
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Timestamp goes through Object.Equals, so two absent timestamps match, while one
            // absent and one present do not. Competitor performances must match in the same order.
            return Source.Equals(other.Source)
            && StfTime.Equals(other.StfTime)
            && TimeCode.Equals(other.TimeCode)
            && TournamentNodeId.Equals(other.TournamentNodeId)
            && PerformanceSnapshotId.Equals(other.PerformanceSnapshotId)
            && Object.Equals(Timestamp, other.Timestamp)
            && CompetitorPerformances.SequenceEqual(other.CompetitorPerformances);
        }
        public override bool Equals(Object obj)
        {
            return Equals(obj as PerformanceSnapshot);
        }
        public override string ToString()
        {
            return PerformanceSnapshotSupport.Instance.ToString(this);
        }
    }

}
