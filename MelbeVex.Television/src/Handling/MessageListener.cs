/*
 * Turns skater-presentation and finished-result events into screen requests for a television hub.
 * The constructor stores the hub and subscribes both handlers on background threads only when the
 * Television feature is purchased; otherwise nothing is sent. Each handler opens its own session
 * and transaction, loads the segment and competitor result by id, and fills a request from
 * competitor data, season bests, rankings and the run-segment cache. It then sends the request and
 * rolls back. The visitor methods supply birthdates by competitor type, and the settable
 * dependencies must be assigned before the first event arrives.
 */
using System.Collections.Generic;
using System.Linq;
using ServiceContracts.ScoreBoard;
using ServiceContracts.Television;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.Television.Helper;
using NHibernate;
using Prism.Events;

namespace MelbeVex.Television.Handling
{
    /// <summary>
    /// Implements the competitor visitor so that PresentSkater can get birthdates through
    /// participatingCompetitor.Accept(this) without checking the concrete competitor type.
    /// </summary>
    public class MessageListener : ICompetitorVisitor<TelevisionInformation>
    {
        /// <summary>
        /// Assigned before the permission check, so it is set even when the feature is missing,
        /// though no handler then runs to use it.
        /// </summary>
        private readonly ITelevisionHub _televisionHub;

        /// <summary>
        /// These dependencies are assigned after construction, and the handlers dereference them
        /// without null checks.
        /// </summary>
        public ICategoryRankCalcFactory CategoryRankCalcFactory { get; set; }
        public ILoggingWrapper Logger { get; set; }
        public IResultSystemCode ResultSystemCode { get; set; }
        public IRunSegmentCache RunSegmentCache { get; set; }
        public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }
        public ISessionManager SessionManager { get; set; }

        public MessageListener(IPermissionManagement permissionManagement, IEventAggregator eventAggregator, ITelevisionHub televisionHub)
        {
            _televisionHub = televisionHub;

            // Returning here skips both subscriptions, so an instance without the Television
            // feature never reacts to any event.
            if (!permissionManagement.IsFeaturePurchased(PermissionForFeature.Television))
            {
                return;
            }

            // BackgroundThread runs the handlers off the publisher's thread. Each call opens its
            // own session, so calls share no session state.
            eventAggregator.GetEvent<SkaterPresented>().Subscribe(PresentSkater, ThreadOption.BackgroundThread);
            eventAggregator.GetEvent<ResultFinished>().Subscribe(ShowResult, ThreadOption.BackgroundThread);
        }

        #region ICompetitorVisitor

        /// <summary>
        /// A null single yields a null birthdate through the conditional chain. Birthdate2 stays
        /// unset for singles.
        /// </summary>
        public TelevisionInformation Visit(Single single)
        {
            return new TelevisionInformation
            {
                Birthdate = single?.Person.BirthDate.ToTvBirthdate()
            };
        }

        /// <summary>
        /// The lady's birthdate goes to the first field and the man's to the second. A missing
        /// partner leaves only that field null, but the couple itself is not null-checked.
        /// </summary>
        public TelevisionInformation Visit(Couple couple)
        {
            var televisionInformation = new TelevisionInformation
            {
                Birthdate = couple.Lady?.BirthDate.ToTvBirthdate(),
                Birthdate2 = couple.Man?.BirthDate.ToTvBirthdate()
            };
            return televisionInformation;
        }

        /// <summary>
        /// Teams give empty information, so both birthdate fields of the request stay null.
        /// </summary>
        public TelevisionInformation Visit(Team team)
        {
            return new TelevisionInformation
            {
            };
        }

        /// <summary>
        /// Same as teams: empty information and no birthdates.
        /// </summary>
        public TelevisionInformation Visit(SynchronizedTeam synchronizedTeam)
        {
            return new TelevisionInformation
            {
            };
        }

        #endregion ICompetitorVisitor

        /// <summary>
        /// Builds the presentation screen for the competitor about to skate, from a read-only
        /// session opened for this call.
        /// </summary>
        private void PresentSkater(ResultInformation resultInformation)
        {
            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                Segment segment = session.Get<Segment>(resultInformation.SegmentId);
                CompetitorResult competitorResult = session.Get<CompetitorResult>(resultInformation.CompetitorResultId);
                Category category = segment.ParentCategory;
                CompetitionEvent competitionEvent = category.ParentEvent;
                Competitor competitorRegistered = competitorResult.Entry.Competitor;
                // The registered competitor belongs to the entry, while the participating one is
                // resolved for this segment and may be null. Hence every later use is
                // null-conditional, and the team accreditation is read from the registered
                // competitor.
                Competitor participatingCompetitor = competitorRegistered.GetParticipatingCompetitor(segment, competitorResult.Competitor);
                // The music group comes from the category type and selects which of the
                // competitor's music lists is searched.
                MusicGroup musicGroup = AutoMapperExtensions.GetMusicGroupFromCategoryType(category.Type);
                // A TeamComposed competition uses the TV coach string. A short segment picks the
                // short music and short season best, and any other segment picks the free ones.
                var request = new ShowPresentSkaterRequest
                {
                    ResultSystemCode = ResultSystemCode.GetFrom(segment),
                    Nation = participatingCompetitor?.GetNation(),
                    NocCode = participatingCompetitor?.GetNocCode(),
                    Coachnames = competitionEvent.CompetitionSetting.CompetitionType == CompetitionType.TeamComposed ? participatingCompetitor?.CoachesStringTv : participatingCompetitor?.CoachesString,
                    AccrediationId = participatingCompetitor?.GetAccreditation(competitionEvent)?.AccreditationId,
                    TeamId = competitorRegistered.GetAccreditation(competitionEvent)?.AccreditationId,
                    Music = segment.IsShortSegment()
                        ? participatingCompetitor?.GetShortMusic(musicGroup)?.Title
                        : participatingCompetitor?.GetFreeMusic(musicGroup)?.Title,
                    SeasonBestInSegment = segment.IsShortSegment()
                        ? participatingCompetitor?.Statistic?.SeasonBestShort.ToTvScore()
                        : participatingCompetitor?.Statistic?.SeasonBestFree.ToTvScore(),
                    SeasonBestTotal = participatingCompetitor?.Statistic?.SeasonBestTotal.ToTvScore(),
                    StartNumber = competitorResult.StartNumber.ToString()
                };
                // With no participating competitor, the visitor is never called and both
                // birthdates end up null.
                var televisionInformation = participatingCompetitor?.Accept(this);
                request.Birthdate = televisionInformation?.Birthdate;
                request.Birthdate2 = televisionInformation?.Birthdate2;
                // Only free segments get points to beat and a rank after the short program, and
                // both stay unset for other segments.
                if (segment.IsFreeSegment())
                {
                    // The first value of the cache's current points-to-beat is shown to the skater
                    // about to start.
                    PointsToBeat pointsToBeat = RunSegmentCache.GetPointToBeatCurrent();
                    request.PointsToBeat = pointsToBeat.First.ToTvScore();

                    // If the category has no short segment, RankAfterShortProgram stays null.
                    Segment shortSegment = category.Segments.FirstOrDefault(x => x.IsShortSegment());
                    if (shortSegment != null)
                    {
                        // The calculator is obtained from the factory and handed back to it
                        // through the factory's Dispose.
                        ISegmentRankingCalc segmentRankingCalc = SegmentRankingCalcFactory.Create();
                        IEnumerable<SegmentRank> segmentRanks = segmentRankingCalc.CalculateRank(shortSegment);
                        SegmentRankingCalcFactory.Dispose(segmentRankingCalc);
                        // Short ranks are matched on the registered competitor, not the
                        // participating one.
                        request.RankAfterShortProgram = segmentRanks.FirstOrDefault(x => Equals(x.Competitor, competitorRegistered))?.Rank.ToTvRank();
                    }
                }

                // The request is sent before the rollback, while the session is still open.
                _televisionHub.ShowPresentSkaterScreen(request);

                // only for query
                transaction.Rollback();
            }
        }

        /// <summary>
        /// Builds the score screen for a finished performance, using a fresh category ranking.
        /// </summary>
        private void ShowResult(ResultInformation resultInformation)
        {
            // Returns before any session is opened, so unscored results send nothing.
            if (!resultInformation.HasScored)
            {
                // no score
                return;
            }

            using (ISession session = SessionManager.GetSession())
            using (ITransaction transaction = session.BeginTransaction())
            {
                Segment segment = session.Get<Segment>(resultInformation.SegmentId);
                CompetitorResult competitorResult = session.Get<CompetitorResult>(resultInformation.CompetitorResultId);
                CompetitionEvent competitionEvent = segment.ParentCategory.ParentEvent;
                Competitor competitorRegistered = competitorResult.Entry.Competitor;
                Competitor participatingCompetitor = competitorRegistered.GetParticipatingCompetitor(segment, competitorResult.Competitor);
                // Season bests are chosen by segment kind in the same way as in PresentSkater.
                var request = new ShowResultsSkaterRequest
                {
                    ResultSystemCode = ResultSystemCode.GetFrom(segment),
                    AccrediationId = participatingCompetitor?.GetAccreditation(competitionEvent)?.AccreditationId,
                    TeamId = competitorRegistered.GetAccreditation(competitionEvent)?.AccreditationId,
                    Nation = participatingCompetitor?.GetNation(),
                    NocCode = participatingCompetitor?.GetNocCode(),
                    PreviousSeasonBest = segment.IsShortSegment() ? participatingCompetitor?.Statistic?.SeasonBestShort.ToTvScore() : participatingCompetitor?.Statistic?.SeasonBestFree.ToTvScore(),
                    PreviousTotalSeasonBest = participatingCompetitor?.Statistic?.SeasonBestTotal.ToTvScore()
                };
                ICategoryRankCalc categoryRankCalc = CategoryRankCalcFactory.Create(segment);
                IEnumerable<CategoryRank> ranks = categoryRankCalc.CalculateRanking("TV: Show Scores");
                CategoryRankCalcFactory.Dispose(categoryRankCalc);
                // The category rank is matched by entry and the segment rank by competitor result.
                // If either is missing, all score and rank fields stay unset, yet the screen is
                // still sent.
                CategoryRank totalCategoryRank = ranks.FirstOrDefault(x => Equals(x.Entry, competitorResult.Entry));
                SegmentRank segmentRank = totalCategoryRank?.SegmentRanks.FirstOrDefault(x => Equals(x.CompetitorResult, competitorResult));
                if (segmentRank != null)
                {
                    request.TotalSegmentScore = segmentRank.TotalScore.ToTvScore();
                    request.Deductions = segmentRank.TotalDeductions.ToTvDeduction();
                    request.ProgramComponentScore = segmentRank.TotalComponentScore.ToTvScore();
                    request.TechnicalElementScore = segmentRank.TotalElementScore.ToTvScore();

                    request.IsNewSeasonBest = segmentRank.BestPerformance.NewSeasonBest;
                    // totalCategoryRank is non-null here because segmentRank could only be found
                    // through it.
                    request.IsNewTotalSeasonBest = totalCategoryRank.BestPerformance.NewSeasonBest;
                    request.SegmentRank = segmentRank.Rank.ToTvRank();
                    request.TotalRank = totalCategoryRank.Rank.ToTvRank();
                    request.TotalScore = totalCategoryRank.Score.ToTvScore();
                }

                // These logs run even when no rank was found, and then show empty values.
                Logger.Info("Television Total Segment Score " + request.TotalSegmentScore);
                Logger.Info("Television Program Component Score " + request.ProgramComponentScore);

                if (segment.IsFreeSegment())
                {
                    // For a free segment, the previous segment's result for the same participating
                    // competitor is looked up among the same category rank's segment ranks. If it
                    // is absent, PreviousSegmentScore stays unset.
                    Segment previousSegment = segment.ParentCategory.GetPreviousSegment(segment);
                    CompetitorResult previousCompetitorResult = competitorResult.Entry.GetCompetitorResult(previousSegment, participatingCompetitor);
                    SegmentRank previousSegmentRank = totalCategoryRank?.SegmentRanks.FirstOrDefault(x => Equals(x.CompetitorResult, previousCompetitorResult));
                    if (previousSegmentRank != null)
                    {
                        request.PreviousSegmentScore = previousSegmentRank.TotalScore.ToTvScore();
                    }

                    // The next points-to-beat value from the cache is shown after this score.
                    PointsToBeat pointsToBeatNext = RunSegmentCache.GetPointToBeatNext();
                    request.PointsToBeatNext = pointsToBeatNext.First.ToTvScore();
                }

                // Sent whether or not the ranks were found, and before the read-only transaction
                // is rolled back.
                _televisionHub.ShowResultSkaterScreen(request);

                // only for query
                transaction.Rollback();
            }
        }
    }
}
