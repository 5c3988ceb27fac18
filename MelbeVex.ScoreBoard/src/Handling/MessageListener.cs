/*
 * Listens for skater-presented and result-finished events and turns each one into a scoreboard
 * request that is sent through the hub. Each handler opens its own session and transaction and
 * loads the segment and competitor result by the ids in the event. It fills the request from the
 * participating competitor's nation, accreditations, music and season bests, then rolls the
 * transaction back after sending. The class is also a competitor visitor that supplies birthdates
 * for the present screen. Free segments additionally get points-to-beat values from the run
 * segment cache and figures from the short segment.
 */
#region usings

using System.Linq;

using AutoMapper;

using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Infrastructure.DtoConverter;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.ScoreBoard.Helper;

using NHibernate;

using Prism.Events;

using ServiceContracts.ScoreBoard;

#endregion

namespace MelbeVex.ScoreBoard.Handling {
	public class MessageListener : ICompetitorVisitor<ScoreboardInformation> {
		private readonly IScoreBoardHub _scoreBoard;

		/// <summary>
		/// Both subscriptions are made here, but the handlers use property-injected members
		/// (SessionManager, the factories, the cache, Logger). Those must be set before either
		/// event is published. Handlers run on background threads, so two events can be processed
		/// at the same time, each in its own session.
		/// </summary>
		public MessageListener(IEventAggregator eventAggregator, IScoreBoardHub scoreBoard) {
			_scoreBoard = scoreBoard;
			eventAggregator.GetEvent<SkaterPresented>().Subscribe(PresentSkater, ThreadOption.BackgroundThread);
			eventAggregator.GetEvent<ResultFinished>().Subscribe(ShowResult, ThreadOption.BackgroundThread);
		}

		public ICategoryRankCalcFactory CategoryRankCalcFactory { get; set; }
		public ILoggingWrapper Logger { get; set; }
		public IResultSystemCode ResultSystemCode { get; set; }
		public IRunSegmentCache RunSegmentCache { get; set; }

		public ISegmentRankingCalcFactory SegmentRankingCalcFactory { get; set; }
		public ISessionManager SessionManager { get; set; }

		/// <summary>
		/// Only Birthdate is filled for a single skater, so Birthdate2 stays null on the request.
		/// </summary>
		public ScoreboardInformation Visit(Single single) => new ScoreboardInformation {
				Birthdate = single?.Person.BirthDate.ToScbBirthdate(),
		};

		/// <summary>
		/// The lady's birth date goes to Birthdate and the man's to Birthdate2; a missing partner
		/// leaves that field null.
		/// </summary>
		public ScoreboardInformation Visit(Couple couple) => new ScoreboardInformation {
				Birthdate = couple.Lady?.BirthDate.ToScbBirthdate(),
				Birthdate2 = couple.Man?.BirthDate.ToScbBirthdate()
		};

		/// <summary>
		/// Teams yield empty information, so both birthdate fields on the request end up null.
		/// </summary>
		public ScoreboardInformation Visit(Team team) => new ScoreboardInformation();

		public ScoreboardInformation Visit(SynchronizedTeam synchronizedTeam) => new ScoreboardInformation();

		private void PresentSkater(ResultInformation resultInformation) {
			using (var session = SessionManager.GetSession()) {
				using (var transaction = session.BeginTransaction()) {
					var segment = session.Get<Segment>(resultInformation.SegmentId);
					var competitorResult = session.Get<CompetitorResult>(resultInformation.CompetitorResultId);

					var category = segment.ParentCategory;
					var competitionEvent = category.ParentEvent;

					var competitor = competitorResult.Entry.Competitor;
					// The participant for this segment is used for personal fields, while TeamId
					// below reads the entry's own competitor. Every participant access is
					// null-guarded, so a missing participant leaves those fields null rather than
					// failing.
					var participant = competitor.GetParticipatingCompetitor(segment, competitorResult.Competitor);

					// The music group comes from the category type; a short segment then takes the
					// short music title, and any other segment takes the free music title.
					var musicGroup = AutoMapperExtensions.GetMusicGroupFromCategoryType(category.Type);

					var request = new ShowPresentSkaterRequest {
							ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Culture),
							Nation = participant?.GetNation(),
							NocCode = participant?.GetNocCode(),
							Coachnames = participant?.CoachesString,
							AccrediationId = participant?.GetAccreditation(competitionEvent)?.AccreditationId,
							TeamId = competitor.GetAccreditation(competitionEvent)?.AccreditationId,
							Music = segment.IsShortSegment()
									? participant?.GetShortMusic(musicGroup)
											?.Title
									: participant?.GetFreeMusic(musicGroup)
											?.Title,
							SeasonBestInSegment = segment.IsShortSegment()
									? participant?.Statistic?.SeasonBestShort.ToScbScore()
									: participant?.Statistic?.SeasonBestFree.ToScbScore(),
							SeasonBestTotal = participant?.Statistic?.SeasonBestTotal.ToScbScore(),
							StartNumber = competitorResult.StartNumber.ToString()
					};

					// Double dispatch: Accept calls back the Visit overload matching the
					// participant's runtime type, which returns the birthdates copied below.
					var information = participant?.Accept(this);

					request.Birthdate = information?.Birthdate;
					request.Birthdate2 = information?.Birthdate2;

					if (segment.IsFreeSegment()) {
						// The current point to beat is for the skater being presented; only its
						// First value is shown.
						var pointToBeat = RunSegmentCache.GetPointToBeatCurrent();
						request.PointsToBeat = pointToBeat.First.ToScbScore();
						var shortSegment = category.Segments.FirstOrDefault(x => x.IsShortSegment());

						if (shortSegment != null) {
							var calc = SegmentRankingCalcFactory.Create();
							var segmentRanks = calc.CalculateRank(shortSegment);
							// The calculator is handed back to its factory once the short segment
							// ranks are computed.
							SegmentRankingCalcFactory.Dispose(calc);

							// The rank row is matched against the entry's competitor with Equals;
							// no match leaves RankAfterShortProgram null.
							request.RankAfterShortProgram = segmentRanks.FirstOrDefault(x => Equals(x.Competitor, competitor))
																					?.Rank.ToScbRank();
						}
					}

					_scoreBoard.ShowPresentSkaterScreen(request);
					// Data is only read here; rolling back discards anything the session or
					// calculations may have changed.
					transaction.Rollback();
				}
			}
		}

		private void ShowResult(ResultInformation resultInformation) {
			// Results that have not been scored produce no screen at all.
			if (!resultInformation.HasScored) {
				return;
			}

			using (var session = SessionManager.GetSession()) {
				using (var transaction = session.BeginTransaction()) {
					var segment = session.Get<Segment>(resultInformation.SegmentId);
					var competitorResult = session.Get<CompetitorResult>(resultInformation.CompetitorResultId);

					var competitionEvent = segment.ParentCategory.ParentEvent;

					var competitor = competitorResult.Entry.Competitor;
					var participant = competitor.GetParticipatingCompetitor(segment, competitorResult.Competitor);

					var request = new ShowResultsSkaterRequest {
							ResultSystemCode = ResultSystemCode.GetFrom(segment, Level.Culture),
							AccrediationId = participant?.GetAccreditation(competitionEvent)?.AccreditationId,
							TeamId = competitor.GetAccreditation(competitionEvent)?.AccreditationId,
							Nation = participant?.GetParticipatingCompetitor(segment, competitorResult.Competitor)?.GetNation(),
							NocCode = participant?.GetNocCode(),
							PreviousSeasonBest = segment.IsShortSegment()
									? participant?.Statistic?.SeasonBestShort.ToScbScore()
									: participant?.Statistic?.SeasonBestFree.ToScbScore(),
							PreviousTotalSeasonBest = competitor.Statistic?.SeasonBestTotal.ToScbScore()
					};

					var calculation = CategoryRankCalcFactory.Create(segment);

					// This is the category-wide ranking, and the row for this skater's entry is
					// picked from it. Its segment ranks then yield this performance's scores.
					var ranking = calculation.CalculateRanking("SCB: Show Scores")
							.FirstOrDefault(x => Equals(x.Entry, competitorResult.Entry));

					var segmentRank = ranking?.SegmentRanks.FirstOrDefault(x => Equals(x.CompetitorResult, competitorResult));

					// Without a matching segment rank, every score and rank field stays at its
					// default, and the log lines below print those empty values.
					if (segmentRank != null) {
						request.TotalSegmentScore = segmentRank.TotalScore.ToScbScore();
						request.Deductions = segmentRank.TotalDeductions.ToScbDeduction();
						request.ProgramComponentScore = segmentRank.TotalComponentScore.ToScbScore();
						request.TechnicalElementScore = segmentRank.TotalElementScore.ToScbScore();
						request.IsNewSeasonBest = segmentRank.BestPerformance.NewSeasonBest;
						request.IsNewTotalSeasonBest = ranking.BestPerformance.NewSeasonBest;

						request.SegmentRank = segmentRank.Rank.ToScbRank();
						request.TotalRank = ranking.Rank.ToScbRank();
						request.TotalScore = ranking.Score.ToScbScore();
					}

					Logger.Info($"Scoreboard Total Segment Score {request.TotalSegmentScore}");
					Logger.Info($"Scoreboard Program Component Score {request.ProgramComponentScore}");

					if (segment.IsFreeSegment()) {
						// The previous segment is treated as the short program. The participant's
						// result there is looked up in the same category ranking to fill
						// PreviousSegmentScore.
						var shortSegment = segment.ParentCategory.GetPreviousSegment(segment);
						var previousCompetitorResult = competitorResult.Entry.GetCompetitorResult(shortSegment, participant);

						var segmentRankShortProgram =
								ranking?.SegmentRanks.FirstOrDefault(x => Equals(x.CompetitorResult, previousCompetitorResult));

						if (segmentRankShortProgram != null) {
							request.PreviousSegmentScore = segmentRankShortProgram.TotalScore.ToScbScore();
						}

						// Unlike PresentSkater, this uses the point to beat for the next skater.
						var pointToBeat = RunSegmentCache.GetPointToBeatNext();

						request.PointsToBeatNext = pointToBeat.First.ToScbScore();
					}

					CategoryRankCalcFactory.Dispose(calculation);

					_scoreBoard.ShowResultSkaterScreen(request);
					transaction.Rollback();
				}
			}
		}
	}
}
