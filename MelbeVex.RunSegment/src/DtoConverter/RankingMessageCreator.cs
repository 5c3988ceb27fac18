/*
 * Builds the ranking message for one segment and publishes it to live output. SendRanking loads
 * the segment in its own NHibernate session and transaction, and CreateRankingFor flattens it into
 * one RankingDetail per participating competitor. Each RankingDetail holds column arrays: the
 * category total, the current segment, then one column per segment rank. The private helpers read
 * one SegmentRank each and return zero, empty or "not started" values when it is null. Calculators
 * from the factories are handed back to their factory's Dispose after use.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using NHibernate;
using ServiceContracts.Events.Segments;
using ServiceContracts.Publisher;

namespace MelbeVex.RunSegment.DtoConverter
{
    public class RankingMessageCreator : IRankingMessageCreator
    {
        #region Constants

        /// <summary>
        /// Lowest number of segment columns sized for the detail arrays and for the short-name
        /// array. Fewer segments still get this many slots, and the extra slots keep their default
        /// values.
        /// </summary>
        private const int MAX_SEGMENT_COLUMN = 4;

        #endregion

        #region Fields

        /// <summary>
        /// Receives the finished Ranking in SendRanking once the session has closed.
        /// </summary>
        private readonly ILive _live;
        /// <summary>
        /// Id of the segment that SendRanking loads. It is fixed when the object is constructed.
        /// </summary>
        private readonly int   _segmentId;

        #endregion

        #region Properties

        /// <summary>
        /// The dependencies below are set through properties, not through the constructor, so they
        /// must be assigned before SendRanking or CreateRankingFor is called.
        /// </summary>
        public IRunSegmentCache          Cache                    { get; set; }
        public ICategoryRankCalcFactory  CategoryRankCalcFactory  { get; set; }
        public IExecutedProgramCalcFactory ExecutedProgramCalcFactory { get; set; }
        public IMapper                   Mapper                   { get; set; }
        public IOutputNames              OutputNames              { get; set; }
        public IPrintNamesGenerator      PrintNamesGenerator      { get; set; }
        public IProgramComponentsCalcFactory ProgramComponentsCalcFactory { get; set; }
        public ISegmentRuleFactory       SegmentRuleFactory       { get; set; }
        public ISessionManager           SessionManager           { get; set; }

        #endregion

        #region Constructors

        public RankingMessageCreator(int segmentId, ILive live)
        {
            _segmentId = segmentId;
            _live = live;
        }

        #endregion

        #region  IRankingMessageCreator

        /// <summary>
        /// Publishing happens after the using blocks end, so the session is already disposed when
        /// _live receives the ranking. Everything the message needs must therefore be built inside
        /// the transaction.
        /// </summary>
        public void SendRanking(bool refreshAnnouncer)
        {
            Ranking ranking;
            using (ISession session = SessionManager.GetSession())
            {
                using (ITransaction transaction = session.BeginTransaction())
                {
                    Segment load = session.Get<Segment>(_segmentId);
                    // The ranking is built while the session is open because CreateRankingFor
                    // walks related objects of the loaded segment, such as its category, segments,
                    // results and entries.
                    ranking = CreateRankingFor(load);
                    ranking.Type = Mapper.Map<SegmentTypeDto>(load.SegmentType);

                    ranking.RefreshAnnouncerOnly = refreshAnnouncer;

                    transaction.Commit();
                }
            }

            _live.PublishRankingChanges(ranking);
        }

        /// <summary>
        /// Builds the ranking in three steps: the detail rows from the category calculator, the
        /// segment short names for the category, and the skating component labels. It then sets the
        /// id of the competitor currently on the ice. The calculator is disposed before the labels
        /// are built.
        /// </summary>
        public Ranking CreateRankingFor(Segment segment)
        {
            Category category = segment.ParentCategory;
            ICategoryRankCalc calc = CategoryRankCalcFactory.Create(segment);

            var rankingDetails = new List<RankingDetail>();

            // The list is materialised once, so the calculation runs a single time before any rows
            // are built.
            List<CategoryRank> categoryRanks = calc.CalculateRanking("RunSegment").ToList();
            foreach (CategoryRank categoryRank in categoryRanks)
            {
                Entry entry = categoryRank.Entry;
                List<SegmentRank> segmentRanks = categoryRank.SegmentRanks;

                // Column count for the detail arrays: at least MAX_SEGMENT_COLUMN, otherwise one
                // per segment rank. For example, 3 segment ranks give 4 columns and 6 segment
                // ranks give 6.
                int remainingSnCount = segmentRanks.Count <= MAX_SEGMENT_COLUMN ? MAX_SEGMENT_COLUMN : segmentRanks.Count;
                // An entry that is null yields an empty list, so that category rank adds no rows.
                IList<Competitor> participatingCompetitors = entry?.Competitor.GetParticipatingCompetitors(segment) ?? new List<Competitor>();
                foreach (Competitor competitor in participatingCompetitors)
                {
                    RankingDetail rankingDetail = CreateRankingDetail(competitor, remainingSnCount);
                    // Index 0 of Ranks, Scores and SortNumbers holds the category total, and index
                    // 1 holds the current segment.
                    rankingDetail.Ranks[0] = categoryRank.Rank;
                    rankingDetail.Scores[0] = categoryRank.Score;
                    rankingDetail.SortNumbers[0] = categoryRank.SortOrder;
                    bool isTeamCompetition = category.ParentEvent.IsTeamCompetition;

                    // In individual events the entry status marks the row first. In team events
                    // this is skipped and the status comes only from the current segment result.
                    if (!isTeamCompetition)
                    {
                        rankingDetail.Status = OutputNames.GetInvalidResultMarkName(categoryRank.EntryStatus, OutputDescriptionType.OfficialOutput);
                    }

                    SegmentRank currRank = categoryRank.GetSegmentRank(segment, competitor);
                    // The segment-level status is used only when the entry produced no mark. In
                    // team events a withdrawn team overrides the segment rank's own status with
                    // WithDrawn.
                    if (string.IsNullOrEmpty(rankingDetail.Status))
                    {
                        if (currRank?.CompetitorResult != null)
                        {
                            rankingDetail.Status = isTeamCompetition
                                ? OutputNames.GetInvalidResultMarkName(currRank.CompetitorResult.IsTeamWithdrawn() ? PerformanceStatus.WithDrawn : currRank.Status, OutputDescriptionType.OfficialOutput)
                                : OutputNames.GetInvalidResultMarkName(currRank.CompetitorResult.Status, OutputDescriptionType.OfficialOutput);
                        }
                    }
                    // The current segment uses index 1 in the +2 arrays and index 0 in the +1
                    // arrays. Both helpers cope with a null currRank by returning zero or empty
                    // values.
                    rankingDetail.Ranks[1] = GetSegmentRank(currRank);
                    rankingDetail.Scores[1] = GetSegmentPoints(currRank);
                    rankingDetail.SortNumbers[1] = GetSegmentSortNumbers(currRank);
                    rankingDetail.SegmentPoints[0] = GetSegmentScores(currRank);
                    rankingDetail.SegmentStatus[0] = GetSegmentStatus(currRank);
                    rankingDetail.SegmentQualificationMarks[0] = GetQualificationMarks(currRank);
                    rankingDetail.SegmentTeamPoints[0] = GetTeamPoints(currRank, isTeamCompetition);

                    rankingDetail.TotalDeduction = GetTotalDeduction(currRank);

                    // The column count is reused here as the running column index, starting from
                    // 0. The +2 arrays are written from index 2 and the +1 arrays from index 1, so
                    // with 3 segment ranks Ranks[2..4] are filled.
                    remainingSnCount = 0;
                    foreach (SegmentRank segmentRank in categoryRank.SegmentRanks)
                    {
                        rankingDetail.Ranks[remainingSnCount + 2] = GetSegmentRank(segmentRank);
                        rankingDetail.Scores[remainingSnCount + 2] = GetSegmentPoints(segmentRank);
                        rankingDetail.SortNumbers[remainingSnCount + 2] = GetSegmentSortNumbers(segmentRank);
                        rankingDetail.SegmentPoints[remainingSnCount + 1] = GetSegmentScores(segmentRank);
                        rankingDetail.SegmentStatus[remainingSnCount + 1] = GetSegmentStatus(segmentRank);
                        rankingDetail.SegmentQualificationMarks[remainingSnCount + 1] = GetQualificationMarks(segmentRank);
                        rankingDetail.SegmentTeamPoints[remainingSnCount + 1] = GetTeamPoints(segmentRank, isTeamCompetition);

                        remainingSnCount++;
                    }

                    rankingDetail.IsNewSeasonsBestSegment = currRank?.BestPerformance?.NewSeasonBest == true;
                    rankingDetail.IsNewSeasonsBestTotal = categoryRank.BestPerformance?.NewSeasonBest == true;

                    // A row is kept only if the competitor has a positive rank in the current
                    // segment, or a status of NotProceeding, Start or ScratchedFromEvent. Rows
                    // that match none of these are dropped.
                    if (rankingDetail.Ranks[1] > 0 || rankingDetail.SegmentStatus[0] == CompetitorStatus.NotProceeding || rankingDetail.SegmentStatus[0] == CompetitorStatus.Start || rankingDetail.SegmentStatus[0] == CompetitorStatus.ScratchedFromEvent)
                    {
                        rankingDetails.Add(rankingDetail);
                    }
                }
            }

            CategoryRankCalcFactory.Dispose(calc);

            // CREATE SN NAMES
            IList<Segment> segments = category.Segments.ToList();
            // Sized the same way as the detail columns, so short names line up with the
            // per-segment columns. With 2 segments, slots 2 and 3 stay null.
            var segmentShortNames = new string[segments.Count <= MAX_SEGMENT_COLUMN ? MAX_SEGMENT_COLUMN : segments.Count];
            for (var idx = 0; idx < segments.Count; idx++)
            {
                Segment s = segments[idx];
                segmentShortNames[idx] = s.ShortName;
            }

            var ranking = new Ranking
            {
                Details = rankingDetails,
                SkatingComponentShortNames = new Dictionary<SegmentPointsType, string>(),
                ShortNames = segmentShortNames
            };

            // append skating component names
            ISegmentRule segmentRule = SegmentRuleFactory.FindRuleFrom(segment);

            // The five component labels come from the segment rule. PCS and TES are fixed text.
            // Dictionary.Add throws on a duplicate key, so each SegmentPointsType key may be added
            // only once.
            ranking.SkatingComponentShortNames.Add(SegmentPointsType.SkatingComponent1, segmentRule.GetSkatingComponentShortNameFor(SkatingComponent.SkatingComponent1, OutputDescriptionType.OfficialOutput));
            ranking.SkatingComponentShortNames.Add(SegmentPointsType.SkatingComponent2, segmentRule.GetSkatingComponentShortNameFor(SkatingComponent.SkatingComponent2, OutputDescriptionType.OfficialOutput));
            ranking.SkatingComponentShortNames.Add(SegmentPointsType.SkatingComponent3, segmentRule.GetSkatingComponentShortNameFor(SkatingComponent.SkatingComponent3, OutputDescriptionType.OfficialOutput));
            ranking.SkatingComponentShortNames.Add(SegmentPointsType.SkatingComponent4, segmentRule.GetSkatingComponentShortNameFor(SkatingComponent.SkatingComponent4, OutputDescriptionType.OfficialOutput));
            ranking.SkatingComponentShortNames.Add(SegmentPointsType.SkatingComponent5, segmentRule.GetSkatingComponentShortNameFor(SkatingComponent.SkatingComponent5, OutputDescriptionType.OfficialOutput));
            ranking.SkatingComponentShortNames.Add(SegmentPointsType.ProgramComponentScore, "PCS");
            ranking.SkatingComponentShortNames.Add(SegmentPointsType.TechnicalElementScore, "TES");

            this.SegmentRuleFactory.Dispose(segmentRule);

            // Resolves the cached result id to the competitor who actually takes part in this
            // segment. If no result in the segment has that id, CurrentCompetitorId is 0.
            int currentCompetitorResultId = Cache.GetCurrentCompetitorResultId();
            CompetitorResult competitorResult = segment.CompetitorResults.FirstOrDefault(competitorResult => competitorResult.Id == currentCompetitorResultId);
            int currentId = competitorResult?.Entry.Competitor.GetParticipatingCompetitor(segment, competitorResult.Competitor)?.Id ?? 0;
            ranking.CurrentCompetitorId = currentId;
            return ranking;
        }

        /// <summary>
        /// Sizes the arrays from segmentCount: +2 for the total, current and per-segment columns,
        /// and +1 for the current and per-segment columns. Only SegmentPoints gets its elements
        /// allocated. The other arrays keep their defaults: 0, null or the first enum value.
        /// </summary>
        private RankingDetail CreateRankingDetail(Competitor competitor, int segmentCount)
        {
            var rankingDetail = new RankingDetail
            {
                Name = PrintNamesGenerator.GetNameLongFrom(competitor),
                Noc = competitor.GetNocCode(),
                CompetitorId = competitor.Id,
                Scores = new decimal[segmentCount + 2],
                Ranks = new int[segmentCount + 2],
                SortNumbers = new int[segmentCount + 2],
                SegmentQualificationMarks = new QualificationMark[segmentCount + 1],
                SegmentPoints = new IDictionary<SegmentPointsType, decimal>[segmentCount + 1],
                SegmentStatus = new CompetitorStatus[segmentCount + 1],
                SegmentTeamPoints = new string[segmentCount + 1]
            };

            for (var x = 0; x < rankingDetail.SegmentPoints.Length; x++)
            {
                // Every slot gets an empty dictionary, so a column that is never filled is empty
                // rather than null.
                rankingDetail.SegmentPoints[x] = new Dictionary<SegmentPointsType, decimal>();
            }

            return rankingDetail;
        }

        /// <summary>
        /// Returns NoMark when there is no segment rank. Otherwise the mapper converts
        /// QualifiedForNextRound.
        /// </summary>
        private QualificationMark GetQualificationMarks(SegmentRank segmentRank)
        {
            QualificationMark qualificationMark = QualificationMark.NoMark;
            if (segmentRank != null)
            {
                qualificationMark = Mapper.Map<QualificationMark>(segmentRank.QualifiedForNextRound);
            }

            return qualificationMark;
        }

        private static decimal GetSegmentPoints(SegmentRank segmentRank)
        {
            var segmentPoints = 0.0m;
            if (segmentRank != null)
            {
                segmentPoints = segmentRank.TotalScore;
            }

            return segmentPoints;
        }

        private static int GetSegmentRank(SegmentRank segmentRank)
        {
            var             rank          = 0;
            if (segmentRank != null)
            {
                rank = segmentRank.Rank;
            }
            return rank;
        }

        /// <summary>
        /// Returns an empty dictionary when there is no rank or no executed program. Otherwise it
        /// adds trimmed TES and PCS, then one trimmed score per skating component, with the key
        /// mapped to SegmentPointsType.
        /// </summary>
        private IDictionary<SegmentPointsType, decimal> GetSegmentScores(SegmentRank segmentRank)
        {
            var dictionary = new Dictionary<SegmentPointsType, decimal>();
            if (segmentRank == null)
            {
                return dictionary;
            }
            CompetitorResult competitorResult = segmentRank.CompetitorResult;
            if (competitorResult?.ExecutedProgram == null)
            {
                return dictionary;
            }

            IExecutedProgramCalcBase calcBase = ExecutedProgramCalcFactory.Create(competitorResult.ExecutedProgram);
            ExecutedProgramValue value = calcBase.GetExecutedProgramValue();

            dictionary.Add(SegmentPointsType.TechnicalElementScore, value.TotalElementScoreTrimmed);
            dictionary.Add(SegmentPointsType.ProgramComponentScore, value.TotalProgramComponentScoreTrimmed);

            // A separate components calculator gives the per-component trimmed scores. It is
            // disposed before its results are copied.
            IProgramComponentsCalc calc = ProgramComponentsCalcFactory.Create();

            Dictionary<SkatingComponent, decimal> results = calc.CalculatedTrimmedScorePerComponent(competitorResult.ExecutedProgram);
            ProgramComponentsCalcFactory.Dispose(calc);

            foreach (KeyValuePair<SkatingComponent, decimal> pair in results)
            {
                // Add throws if a mapped component key repeats a key already in the dictionary,
                // including TES or PCS.
                dictionary.Add(Mapper.Map<SegmentPointsType>(pair.Key), pair.Value);
            }

            ExecutedProgramCalcFactory.Dispose(calcBase);
            
            return dictionary;
        }

        private static int GetSegmentSortNumbers(SegmentRank segmentRank)
        {
            var             sort          = 0;
            if (segmentRank != null)
            {
                sort = segmentRank.SortOrder;
            }
            return sort;
        }

        /// <summary>
        /// Returns NotYetStarted when there is no segment rank. In team events a withdrawn team
        /// reads as NotProceeding, and otherwise the result status is mapped even when the result
        /// is null.
        /// </summary>
        private CompetitorStatus GetSegmentStatus(SegmentRank segmentRank)
        {
            var competitorStatus = CompetitorStatus.NotYetStarted;
            if (segmentRank == null)
            {
                return competitorStatus;
            }

            if (!segmentRank.Segment.ParentCategory.ParentEvent.IsTeamCompetition)
            {
                competitorStatus = Mapper.Map<CompetitorStatus>(segmentRank.CompetitorResult?.Status);
            }
            else
            {
                competitorStatus = segmentRank.CompetitorResult?.IsTeamWithdrawn() == true
                    ? CompetitorStatus.NotProceeding
                    : Mapper.Map<CompetitorStatus>(segmentRank.CompetitorResult?.Status);
            }

            return competitorStatus;
        }

        /// <summary>
        /// Returns an empty string when the rank has no competitor result. An IRM on the team
        /// result wins and shows the entry status mark. Otherwise, an IRM on the participating team
        /// member shows that member's status mark. Failing both, the team points are shown only
        /// when positive, formatted with the invariant culture, so 7 becomes "7".
        /// </summary>
        private string GetTeamPoints(SegmentRank segmentRank, bool isTeamCompetition)
        {
            CompetitorResult competitorResult = segmentRank?.CompetitorResult;
            if (competitorResult == null)
            {
                return string.Empty;
            }

            // For a competitor that is not a Team, teamMember stays null and only the team-IRM and
            // points branches apply.
            var team = segmentRank.Competitor as Team;
            TeamMember teamMember = team?.GetParticipatingTeamMember(segmentRank.Segment, competitorResult.Competitor);

            if (!segmentRank.CompetitorResult.HasTeamIrm(isTeamCompetition))
            {
                if (teamMember == null || !teamMember.HasTeamMemberIrm())
                {
                    return segmentRank.TeamPoints > 0
                        ? segmentRank.TeamPoints.ToString(CultureInfo.InvariantCulture)
                        : string.Empty;
                }

                return OutputNames.GetInvalidResultMarkName(teamMember.Status, OutputDescriptionType.OfficialOutput);
            }

            return OutputNames.GetInvalidResultMarkName(segmentRank.CompetitorResult.Entry.Status, OutputDescriptionType.OfficialOutput);
        }

        /// <summary>
        /// Gives 0 when there is no executed program. Otherwise it reads TotalDeduction from a
        /// calculator created for this program and disposes the calculator afterwards.
        /// </summary>
        private decimal GetTotalDeduction(SegmentRank segmentRank)
        {
            var totalDeduction = 0.0m;
            if (segmentRank?.CompetitorResult?.ExecutedProgram == null)
            {
                return totalDeduction;
            }

            IExecutedProgramCalcBase calcBase = ExecutedProgramCalcFactory.Create(segmentRank.CompetitorResult.ExecutedProgram);
            totalDeduction = calcBase.GetExecutedProgramValue().TotalDeduction;
            ExecutedProgramCalcFactory.Dispose(calcBase);
            

            return totalDeduction;
        }

        #endregion
    }
}
