/*
 * Declares the live-publishing callback contract and the shared enums for approval state, segment
 * point categories, review state, qualification marks and connection kinds. ILive has only
 * Task-returning members with no result value, so a caller can await completion but gets no data
 * back. Each enum's integer values come from declaration order plus its explicit assignments.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using ServiceContracts.MainBackup;
using ServiceContracts.Publisher.LiveScores;

namespace ServiceContracts.Publisher
{
    /// <summary>
    /// Four members (FirstScore, IntermediateResult, ResendDataToAnnouncer, ResendDataToClock) take
    /// no argument; each of the others takes exactly one payload object.
    /// </summary>
    public interface ILive
    {
        Task ConnectionChanged(ConnectionResponse response);
        Task FirstScore();
        Task GetKeepAliveStatus(KeepAliveStatus status);
        Task IntermediateResult();
        Task MainBackup(GetBackupStateResponse response);
        Task PublishBonusChanges(BonusDetails response);
        Task PublishClockChanges(ClockDetails clockDetails);
        Task PublishCurrentSkaterChanges(CurrentSkaterChanges response);
        Task PublishDeductionChanges(DeductionDetails response);
        Task PublishGivenScores(GivenScore response);
        Task PublishRankingChanges(Ranking response);
        Task PublishRankingTeamChanges(RankingTeam response);
        Task PublishSegmentChanged(SegmentInfo segmentInfo);
        /// <summary>
        /// Uses the same StartListChanges payload type as PublishStartListChanges, so only the
        /// method name tells the two kinds of update apart.
        /// </summary>
        Task PublishShortenedStartListChanges(StartListChanges response);
        Task PublishStartListChanges(StartListChanges response);
        Task PublishTechnicalPanelChanges(TechnicalPanelDetails response);
        Task PublishTime(TimeChange response);
        Task ResendDataToAnnouncer();
        Task ResendDataToClock();
        Task ScheduleStatus(ScheduleStatusResponse scheduleStatusResponse);
        Task SegmentStatus(SegmentStatus segmentStatus);
    }
    
    /// <summary>
    /// Implicit members run 0 to 6 (UpdatePending is 6), so NotDone = 7 and Waiting = 8 continue
    /// without a gap; inserting a member before UpdatePending would push it to 7 and give it the
    /// same value as NotDone.
    /// </summary>
    public enum Approval
    {
        None,
        SomethingIsMissing,
        Complete,
        Locked,
        Help,
        Invalid,
        UpdatePending,
        NotDone = 7,
        Waiting = 8,
    }

    /// <summary>
    /// Values 2 to 6 are the five skating components and 7 to 11 the five records, so component N
    /// maps to N + 1 and record N to N + 6; for example, Record3 is 9.
    /// </summary>
    public enum SegmentPointsType
    {
        TechnicalElementScore = 0, 
        ProgramComponentScore = 1, 
        SkatingComponent1 = 2, 
        SkatingComponent2 = 3,
        SkatingComponent3 = 4,
        SkatingComponent4 = 5,
        SkatingComponent5 = 6,
        Record1 = 7,
        Record2 = 8,
        Record3 = 9,
        Record4 = 10,
        Record5 = 11,
    }
}

namespace ServiceContracts.Publisher.LiveScores
{
    /// <summary>
    /// Numbered implicitly from None = 0 to ResultReviewed = 4, so inserting a member shifts the
    /// value of every later one.
    /// </summary>
    public enum ReviewStatus
    {
        None,
        Requested,
        UnderReview,
        Finished,
        ResultReviewed,
    }
}

namespace ServiceContracts.Publisher
{
    /// <summary>
    /// NoMark is implicitly 3, so the explicit None = 4 follows it directly with no gap.
    /// </summary>
    public enum QualificationMark
    {
        [Description("")]NotQualified,
        [Description("Q")]Qualified,
        [Description("")]NotApplicable,
        [Description("")]NoMark,
        None = 4,
    }

    /// <summary>
    /// Description holds the display text for each transport; for example, Tcp shows as "TCP".
    /// Values run from Unknown = 0 to Application = 6.
    /// </summary>
    public enum ConnectionTypeDto
    {
        [Description("Unknown")]Unknown,
        [Description("SignalR")]SignalR,
        [Description("TCP")]Tcp,
        [Description("COM")]Com,
        [Description("HOVTP")]Hovtp,
        [Description("REST")]Rest,
        [Description("Application")]Application
    }
}
