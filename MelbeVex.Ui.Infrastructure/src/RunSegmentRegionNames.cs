/*
 * Holds the region name strings for the run-segment screens. They cover the clock, control areas
 * and their scoreboard and television variants, the pre-segment and post-segment areas, ranking
 * and start lists, and the warm-up groups with their compact forms. The values are constant
 * strings, so any view and any code that use the same constant refer to the same region. Most
 * values are the constant's name with Region appended, but some are not, as noted below.
 */
namespace MelbeVex.Ui.Infrastructure
{
    public static class RunSegmentRegionNames
    { 
        public const string Clock = "ClockRegion";
        public const string Container = "RunSegmentContainerRegion";
        public const string Control = "ControlRegion";
        public const string ControlAdditional = "ControlAdditionalRegion";
        public const string ControlScoreboard = "ControlScoreboardRegion";
        public const string ControlScoreboardLabel = "ControlScoreboardLabelRegion";
        public const string ControlTelevision = "ControlTelevisionRegion";
        public const string ControlTelevisionLabel = "ControlTelevisionLabelRegion";
        /// <summary>
        /// Several values differ from their constant names. Deduction maps to
        /// DeductionDetailsRegion and Bonus to BonusDetailsRegion, and Judgement and Ranking also
        /// add Details.
        /// </summary>
        public const string Deduction = "DeductionDetailsRegion";
        public const string Bonus = "BonusDetailsRegion";
        /// <summary>
        /// These four ice-resurfacing values have no Region suffix, unlike most others, so a region
        /// lookup has to use them exactly as written.
        /// </summary>
        public const string IceResurfacingAdditionalControls = "IceResurfacingAdditionalControls";
        public const string IceResurfacingExpertControls = "IceResurfacingExpertControls";
        public const string IceResurfacingScoreboardControls = "IceResurfacingScoreboardControls";
        public const string IceResurfacingTelevisionControls = "IceResurfacingTelevisionControls";
        public const string Intermediate = "IntermediateRegion";
        public const string Lock = "LockRegion";
        public const string IntermediateTeam = "IntermediateTeamRegion";
        public const string Judgement = "JudgementDetailsRegion";
        /// <summary>
        /// MainArea has the same value as TechnicalPanel, TechnicalPanelDetailsRegion, so both
        /// constants name one region. Changing only one of them would split it into two separate
        /// regions.
        /// </summary>
        public const string MainArea = "TechnicalPanelDetailsRegion";
        /// <summary>
        /// Every post-segment value starts with PostSegment and ends with Region, which keeps these
        /// regions apart from the pre-segment and in-segment ones.
        /// </summary>
        public const string PostSegmentAdditionalControl = "PostSegmentAdditionalControlRegion";
        public const string PostSegmentOutput = "PostSegmentOutputRegion";
        public const string PostSegmentPodium = "PostSegmentPodiumRegion";
        public const string PostSegmentRanking = "PostSegmentRankingRegion";
        public const string PostSegmentRankingScoreboard = "PostSegmentRankingScoreboardRegion";
        public const string PostSegmentRankingTelevision = "PostSegmentRankingTelevisionRegion";
        public const string PostSegmentScoreboardControls = "PostSegmentScoreboardControlsRegion";
        public const string PostSegmentTeamRanking = "PostSegmentTeamRankingRegion";
        public const string PostSegmentTelevisionControls = "PostSegmentTelevisionControlsRegion";
        public const string PostSegmentVictoryCeremony = "PostSegmentVictoryCeremonyRegion";
        /// <summary>
        /// Every pre-segment value starts with PreSegment and ends with Region. For both scoreboard
        /// and television there are separate ForCompetition and ForSegment regions.
        /// </summary>
        public const string PreSegmentAdditionalControl = "PreSegmentAdditionalControlRegion";
        public const string PreSegmentControl = "PreSegmentControlRegion";
        public const string PreSegmentJudgesAdditional = "PreSegmentJudgesAdditionalRegion";
        public const string PreSegmentOfficialAdditional = "PreSegmentOfficialAdditionalRegion";
        public const string PreSegmentScoreboardControlsForCompetition = "PreSegmentScoreboardControlsForCompetitionRegion";
        public const string PreSegmentScoreboardControlsForSegment = "PreSegmentScoreboardControlsForSegmentRegion";
        public const string PreSegmentTelevisionControl = "PreSegmentTelevisionControlRegion";
        public const string PreSegmentTelevisionControlsForCompetition = "PreSegmentTelevisionControlsForCompetitionRegion";
        public const string PreSegmentTelevisionControlsForSegment = "PreSegmentTelevisionControlsForSegmentRegion";
        public const string PreSegmentRuleInfo = "PreSegmentRuleInfoRegion";
        public const string Ranking = "RankingDetailsRegion";
        public const string RankingContainer = "RankingContainerRegion";
        public const string RunDetails = "RunDetailsRegion";
        public const string SaveScoreCommand = "SaveScoreCommandRegion";
        public const string StartList = "StartListRegion";
        public const string RuleInfo = "RuleInfoRegion";
        public const string StartListControls = "StartListControlsRegion";
        public const string TechnicalPanel = "TechnicalPanelDetailsRegion";        
        public const string WarmupGroupAdditionalControls = "WarmupGroupAdditionalControlsRegion";        
        public const string WarmupGroupExpertControls = "WarmupGroupExpertControlsRegion";
        public const string WarmupGroupMemberAdditionalControls = "WarmupGroupMemberAdditionalControlsRegion";
        public const string WarmupGroupScoreboardControls = "WarmupGroupScoreboardControlsRegion";
        public const string WarmupGroupTelevisionControls = "WarmupGroupTelevisionControlsRegion";
        public const string WarmupGroupTelevisionStartList = "WarmupGroupTelevisionStartListRegion";
        /// <summary>
        /// The Compact warm-up values are different strings from the plain warm-up group values.
        /// Content registered under one region therefore does not appear in the other.
        /// </summary>
        public const string WarmupGroupCompactAdditionalControls = "WarmupGroupCompactAdditionalControlsRegion";
        public const string WarmupGroupCompactExpertControls = "WarmupGroupCompactExpertControlsRegion";
        public const string WarmupGroupCompactScoreboardControls = "WarmupGroupCompactScoreboardControlsRegion";
        public const string WarmupGroupCompactTelevisionControls = "WarmupGroupCompactTelevisionControlsRegion";
        public const string WarmupGroupCompactMemberAdditionalControls = "WarmupGroupCompactMemberAdditionalControlsRegion";
    }
}
