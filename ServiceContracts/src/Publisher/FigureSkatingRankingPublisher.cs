/*
 * Defines the payloads grouped under the publisher namespaces: start lists, the current skater,
 * single and team rankings, clock state, connection and keep-alive status, judge score progress,
 * and detailed element, component and deduction breakdowns. A start list is a mixed sequence of
 * the abstract StartListItem, whose concrete subclass tells a warmup group, a competitor and an
 * ice resurfacing entry apart. Many payloads carry a RefreshAnnouncerOnly flag next to their data.
 */
using System.Collections.Generic;

using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.Publisher.ElementJudgeDetails;
using ServiceContracts.Publisher.LiveScores;

namespace ServiceContracts.Publisher
{
    /// <summary>
    /// Entries are StartListCompetitorDto records, a different type from the StartListItem
    /// hierarchy that StartListChanges uses.
    /// </summary>
    public class DrawStartList
    {
        public IList<StartListCompetitorDto> Entries { get; set; }
    }

    /// <summary>
    /// Carries a new start order as SetStartListCompetitorDto entries rather than as full start
    /// list items.
    /// </summary>
    public class DrawStartListChanges
    {
        public IList<SetStartListCompetitorDto> StartOrder { get; set; }
    }

    /// <summary>
    /// StartList holds StartListItem subclasses in one list. A reader must test each entry's
    /// runtime type (WarmupGroupItem, CompetitorItem or IceResurfacingItem) to reach its own
    /// fields, since the base has only OrderId and JudgingDuringWarmup.
    /// </summary>
    public class StartListChanges
    {
        public SegmentDto CurrentSegment { get; set; }
        public bool JudgingDuringWarmupGroup { get; set; }
        public bool RefreshAnnouncerOnly { get; set; }
        public IList<StartListItem> StartList { get; set; }
    }

    /// <summary>
    /// Scores and season bests are decimals here, while the scoreboard requests carry the same
    /// kinds of values as preformatted strings. ComponentDetails and ComponentShortNames are both
    /// keyed by string, but nothing in the type forces their keys to match.
    /// </summary>
    public class CurrentSkaterChanges
    {
        public string Age { get; set; }
        public string CategoryType { get; set; }
        public string Coach { get; set; }
        public IDictionary<string, decimal> ComponentDetails { get; set; }
        public decimal ComponentScore { get; set; }
        public IDictionary<string, string> ComponentShortNames { get; set; }
        public decimal ElementScore { get; set; }
        public string Music { get; set; }
        public bool RefreshAnnouncerOnly { get; set; }
        public decimal SeasonsBestSegment { get; set; }
        public decimal SeasonsBestTotal { get; set; }
        public int SelectedOrderId { get; set; }
        public bool ShowSeasonsBestTotal { get; set; }
        /// <summary>
        /// Typed as the abstract base, so it may hold any of the three StartListItem subclasses.
        /// </summary>
        public StartListItem StartListItem { get; set; }

        public bool HighlightCompetitor { get; set; }

        public decimal TotalPoints { get; set; }

        public int TotalRank { get; set; }

        public decimal TotalSegmentScore { get; set; }
    }

    /// <summary>
    /// SkatingComponentShortNames uses SegmentPointsType as its key, the same key type as each
    /// RankingDetail.SegmentPoints dictionary, so a label can be looked up with a points key.
    /// </summary>
    public class Ranking
    {
        public int CurrentCompetitorId { get; set; }
        public IList<RankingDetail> Details { get; set; }
        public bool RefreshAnnouncerOnly { get; set; }
        public string[] ShortNames { get; set; }
        public IDictionary<SegmentPointsType, string> SkatingComponentShortNames { get; set; }

        public SegmentTypeDto Type { get; set; }
    }

    /// <summary>
    /// Ranks, Scores, SortNumbers and the Segment arrays are separate arrays. Nothing in the type
    /// ties their lengths together, so code that reads them at one shared index relies on the
    /// producer filling them alike. SegmentPoints holds one dictionary per array slot.
    /// </summary>
    public class RankingDetail
    {
        /// <summary>
        /// Nullable, so a row can exist without a competitor id, and comparing it with
        /// Ranking.CurrentCompetitorId is false for such a row.
        /// </summary>
        public int? CompetitorId { get; set; }
        public bool IsNewSeasonsBestSegment { get; set; }
        public bool IsNewSeasonsBestTotal { get; set; }
        public string Name { get; set; }
        public string Noc { get; set; }
        public int[] Ranks { get; set; }
        public decimal[] Scores { get; set; }
        public IDictionary<SegmentPointsType, decimal>[] SegmentPoints { get; set; }
        public QualificationMark[] SegmentQualificationMarks { get; set; }
        public CompetitorStatus[] SegmentStatus { get; set; }
        public string[] SegmentTeamPoints { get; set; }
        public int[] SortNumbers { get; set; }
        public string Status { get; set; }
        public decimal TotalDeduction { get; set; }
    }

    /// <summary>
    /// AvailableCategories lists CategoryTypeDto values, the same type that keys PointsFinal and
    /// PointsQualification in each team row.
    /// </summary>
    public class RankingTeam
    {
        public IList<CategoryTypeDto> AvailableCategories { get; set; }
        public int CurrentTeamId { get; set; }
        public IList<RankingDetailTeam> Details { get; set; }
        public bool RefreshAnnouncerOnly { get; set; }
    }

    public class RankingDetailTeam
    {
        public string IrmStatus { get; set; }
        public string Name { get; set; }
        public string Noc { get; set; }

        /// <summary>
        /// A category absent from this dictionary has no entry at all, so the indexer throws
        /// KeyNotFoundException for it, while TryGetValue returns false.
        /// </summary>
        public IDictionary<CategoryTypeDto, IList<string>> PointsFinal { get; set; }

        public IDictionary<CategoryTypeDto, IList<string>> PointsQualification { get; set; }
        public bool QualifiedForFinalRound { get; set; }
        public int Rank { get; set; }
        public int SortOrder { get; set; }

        /// <summary>
        /// Nullable like RankingDetail.CompetitorId, so a team row may lack an id.
        /// </summary>
        public int? TeamId { get; set; }

        public int TotalPoints { get; set; }
    }

    /// <summary>
    /// SelectedClock reuses RunPerformance.ClockType, the enum ClockResponse also reports.
    /// ElapsedTime is a TimeSpan rather than a formatted string.
    /// </summary>
    public class TimeChange
    {
        public System.TimeSpan ElapsedTime { get; set; }
        public bool IsClockRunning { get; set; }
        public bool OverTime { get; set; }
        public bool RefreshAnnouncerOnly { get; set; }
        public RunPerformance.ClockType SelectedClock { get; set; }
    }

    /// <summary>
    /// Holds single values (Ip, Port, InternalId) next to list forms (Ips, Ports, InternalIds), and
    /// the type itself does not keep them in agreement.
    /// </summary>
    public class ConnectionResponse
    {
        public bool Connected { get; set; }
        public string ConnectionId { get; set; }
        public string HostIp { get; set; }
        public string HostPort { get; set; }
        public string HubName { get; set; }
        public string InternalId { get; set; }
        public IList<string> InternalIds { get; set; }
        public string Ip { get; set; }
        public IList<string> Ips { get; set; }
        public string Name { get; set; }
        public string Port { get; set; }
        public IList<string> Ports { get; set; }
        public bool Remove { get; set; }
        public ConnectionTypeDto Type { get; set; }
    }

    public class SegmentInfo
    {
        public string CategoryName { get; set; }
        public string CategoryType { get; set; }
        public bool IsTeamEvent { get; set; }
        public string SegmentName { get; set; }
        public string SegmentType { get; set; }
    }

    public class SegmentStatus
    {
        public RunPerformance.RunSegmentStatus Status { get; set; }
    }

    public class ClockDetails
    {
        public bool ShowClock { get; set; }
    }

    /// <summary>
    /// Combines one segment id with both its result status and its schedule status in a single
    /// reply.
    /// </summary>
    public class ScheduleStatusResponse
    {
        public int SegmentId { get; set; }
        public ResultStatusDto ResultStatus { get; set; }
        public ScheduleStatusDto Status { get; set; }
    }

    public class KeepAliveStatus
    {
        public string ConnectionId { get; set; }
        public bool IsAlive { get; set; }
    }

    /// <summary>
    /// Abstract, so only its subclasses can be instantiated. Every entry, including ice
    /// resurfacing, carries OrderId and JudgingDuringWarmup.
    /// </summary>
    public abstract class StartListItem
    {
        public bool JudgingDuringWarmup { get; set; }
        public int OrderId { get; set; }
    }

    public class WarmupGroupItem : StartListItem
    {
        public int WarmupGroupNumber { get; set; }
    }

    /// <summary>
    /// WarmupGroupNumber appears here and on WarmupGroupItem because the two types are siblings,
    /// not parent and child.
    /// </summary>
    public class CompetitorItem : StartListItem
    {
        public string Club { get; set; }
        public int CompetitorId { get; set; }
        public string Name { get; set; }
        public string Noc { get; set; }
        public string Result { get; set; }
        public int StartNumber { get; set; }
        public string Status { get; set; }
        public string TeamName { get; set; }
        public string TeamStatus { get; set; }
        public int WarmupGroupNumber { get; set; }
    }

    /// <summary>
    /// Adds no fields; its runtime type alone marks the entry.
    /// </summary>
    public class IceResurfacingItem : StartListItem
    {
    }

    /// <summary>
    /// NumberOfJudges is sent apart from Data, so the panel size is known independently of how many
    /// JudgeScoreData entries Data holds.
    /// </summary>
    public class GivenScore
    {
        public IList<JudgeScoreData> Data { get; set; }

        public int NumberOfJudges { get; set; }
        public bool RefreshAnnouncerOnly { get; set; }
    }

    public class JudgeScoreData
    {
        public int Components { get; set; }
        public int Elements { get; set; }
        public Approval JudgeApproval { get; set; }
        public int JudgeIndex { get; set; }
        public string JudgeLabel { get; set; }
        public string JudgeNoc { get; set; }
    }
}

namespace ServiceContracts.Publisher.LiveScores
{
    public class BonusDetails
    {
        public decimal Bonus { get; set; }
        public decimal VarietyBonus { get; set; }
    }

    /// <summary>
    /// Deductions lists Deduction entries and MajorityDeductionDetails lists MajorityDeduction
    /// entries. GivenMajorityDeductions is a concrete Dictionary with string keys and int values
    /// rather than an interface.
    /// </summary>
    public class DeductionDetails
    {
        public IList<Deductions.Deduction> Deductions { get; set; }
        public Dictionary<string, int> GivenMajorityDeductions { get; set; }
        public IList<Deductions.MajorityDeduction> MajorityDeductionDetails { get; set; }
    }

    /// <summary>
    /// BaseValue, ElementBonus and BaseValueWithBonus are stored as separate decimals, and the type
    /// does not compute one from the others. Time, StartRecording and StopRecording are strings,
    /// not TimeSpan values.
    /// </summary>
    public class ElementDetail
    {
        public string Abbreviation { get; set; }
        public decimal BaseValue { get; set; }
        public decimal BaseValueWithBonus { get; set; }
        public decimal ElementBonus { get; set; }
        public int ElementIndex { get; set; }
        public int FallIn { get; set; }
        public decimal Goe { get; set; }
        public string Info { get; set; }
        public string Info1 { get; set; }
        public string Info2 { get; set; }
        public bool IsSecondHalf { get; set; }
        public string Name { get; set; }
        public ReviewStatus Review { get; set; }
        public decimal ScoresOfPanel { get; set; }
        public string StartRecording { get; set; }
        public string StopRecording { get; set; }
        public string Time { get; set; }
    }
    
    /// <summary>
    /// TotalBaseValueScore and TotalUnitScore are stored values, not sums over UnitDetails, so they
    /// match the list only if the producer sets them that way.
    /// </summary>
    public class ExecutdElementsDetails
    {
        [System.Runtime.Serialization.DataMember]
        public decimal TotalBaseValueScore { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal TotalUnitScore { get; set; }

        [System.Runtime.Serialization.DataMember]
        public List<UnitDetail> UnitDetails { get; set; }
    }

    /// <summary>
    /// JudgesGoes is a list of ints, while JudgesGoeScore and TotalScore are stored decimals rather
    /// than being derived from that list.
    /// </summary>
    public class UnitDetail
    {
        [System.Runtime.Serialization.DataMember]
        public decimal BaseValue { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal JudgesGoeScore { get; set; }

        [System.Runtime.Serialization.DataMember]
        public IList<int> JudgesGoes { get; set; }

        [System.Runtime.Serialization.DataMember]
        public decimal TotalScore { get; set; }
        [System.Runtime.Serialization.DataMember]
        public string UnitName { get; set; }
    }

    public class TechnicalPanelDetails
    {
        public bool IsConfirmed { get; set; }
        public bool RefreshAnnouncerOnly { get; set; }
        public IList<ElementDetail> Units { get; set; }
    }
}

namespace ServiceContracts.Publisher.LiveScores.Deductions
{
    /// <summary>
    /// Extends TechnicalPanel.DeductionRequest with Count, Name and the IsFall and IsMajority
    /// flags, so the single DeductionDetails.Deductions list can hold both fall and majority
    /// entries.
    /// </summary>
    public class Deduction : TechnicalPanel.DeductionRequest
    {
        public int Count { get; set; }
        public bool IsFall { get; set; }
        public bool IsMajority { get; set; }
        public string Name { get; set; }
    }

    public class MajorityDeduction
    {
        public int Count { get; set; }
        public IDictionary<int, bool> DeductionDetails { get; set; }
        public int DeductionIndex { get; set; }
        public string Name { get; set; }
        public decimal Value { get; set; }
    }
}

namespace ServiceContracts.Publisher.ElementJudgeDetails
{
    /// <summary>
    /// Extends ElementDetail, so every element field is present, and adds two maps keyed by int.
    /// The values of JudgeDetailScores are strings, not numbers.
    /// </summary>
    public class ElementJudgeDetail : LiveScores.ElementDetail
    {
        public IDictionary<int, string> JudgeDetailScores { get; set; }
        public IDictionary<int, bool> JudgeRegistered { get; set; }
    }
    
    /// <summary>
    /// ComponentDetailScores maps int keys to decimal?, so a key can be present while holding no
    /// score.
    /// </summary>
    public class ComponentJudgeDetail
    {
        public IDictionary<int, decimal?> ComponentDetailScores { get; set; }
        public int ComponentIndex { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// Gathers element, component and deduction breakdowns, the bonuses and NumberOfJudges into one
    /// reply.
    /// </summary>
    public class GetDetailedPerformanceResponse
    {
        public decimal Bonus { get; set; }
        public IList<ComponentJudgeDetail> ComponentDetails { get; set; }

        public LiveScores.DeductionDetails DeductionDetails { get; set; }

        public IList<ElementJudgeDetail> ElementDetails { get; set; }

        public int NumberOfJudges { get; set; }

        public decimal VarietyBonus { get; set; }
    }
}
