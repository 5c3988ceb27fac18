/*
 * Turns event-aggregator notifications about the clock, results, segments, scoreboard screens,
 * warmup groups and ice resurfacing into calls on a live publisher, which most handlers create
 * from TsfLivePublisherFactory and hand back to the factory's Dispose when done. The listener
 * keeps state between events: CurrentSkaterChanged records the current competitor result, segment
 * and participant, segment selection records the unit id, and result and screen events move the
 * competitor status and the scoreboard screen name and number forward. Clock ticks are republished
 * through TransportTime, and a stopped run-performance clock for a current competitor becomes a
 * StopPerformance result that goes through the same result handler. TransportTime and
 * TsfLivePublisherFactory must be set before any subscribed event is raised.
 */
using System.Threading.Tasks;
using MelbeVex.Infrastructure.Event;
using MelbeVex.Infrastructure.Event.Clock;
using MelbeVex.Infrastructure.Event.Expert;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.Infrastructure.Event.Scoreboard;
using MelbeVex.Infrastructure.Event.Segments;
using MelbeVex.SharedCommands;
using MelbeVex.TimingScoringFeed.Events;
using MelbeVex.TimingScoringFeed.Helper;
using MelbeVex.TimingScoringFeed.Transport.RealTime;
using Prism.Events;
using TimeSchedule = MelbeVex.Infrastructure.DomainModel.TimeSchedule;

namespace MelbeVex.TimingScoringFeed.Handling
{
	public class MessageListener
	{
		/// <summary>
		/// Set only by CurrentSkaterChanged; a value of zero or less means there is no current
		/// competitor, so a stopped clock produces no StopPerformance result.
		/// </summary>
		private int _competitorResultId;
		/// <summary>
		/// Last status string set by result handling (ON_ICE, STARTED, FINISHED, SCORED);
		/// StatusChanged republishes it unless it is empty or SCORED.
		/// </summary>
		private string _competitorStatus = string.Empty;
		/// <summary>
		/// Participant id of the current competitor, or empty when the competitor result id is not
		/// positive; it is sent with every time publish and with the TV and scoreboard commands.
		/// </summary>
		private string _participantId = string.Empty;
		/// <summary>
		/// Last screen name chosen; SetScoreboardScreenNameAndNumber compares the next name against
		/// it to decide whether the number increments or resets.
		/// </summary>
		private string _scoreboardScreenName = string.Empty;
		// Can be 0 for the name of presenting skater screen so assume default value -2_147_483_648, so we can access this value
		private int _scoreboardScreenNumber = int.MinValue;
		/// <summary>
		/// Segment of the current competitor, copied into the synthetic stop result built from the
		/// clock.
		/// </summary>
		private int _segmentId;
		/// <summary>
		/// Stays empty until a segment is selected; every clock publish sends whatever value it
		/// holds at that moment.
		/// </summary>
		private string _unitId = string.Empty;
		public ITransportTime TransportTime { get; set; }

		public ITsfLivePublisherFactory TsfLivePublisherFactory { get; set; }

		/// <summary>
		/// Clock and segment-selection handlers run on the publisher's thread; all other handlers
		/// run on thread-pool threads, so they can overlap with each other while reading and
		/// writing the same fields.
		/// </summary>
		public MessageListener(IEventAggregator eventAggregator)
		{
			eventAggregator.GetEvent<ResultChanged>()
				.Subscribe(HandleResultChanged, ThreadOption.BackgroundThread);
			eventAggregator.GetEvent<ClockChanged>()
				.Subscribe(HandleClockChanged, ThreadOption.PublisherThread);

			eventAggregator.GetEvent<SelectSegmentEvent>()
				.Subscribe(HandleSelectSegment, ThreadOption.PublisherThread);

			eventAggregator.GetEvent<SegmentInformationChanged>()
				.Subscribe(HandleSegmentInformationChanged, ThreadOption.BackgroundThread);

			eventAggregator.GetEvent<ScoreboardScreenPublishEvent>()
				.Subscribe(HandleScoreboardScreenPublish, ThreadOption.BackgroundThread);

			eventAggregator.GetEvent<WarmupGroupChanged>()
				.Subscribe(HandleWarmupGroupChanged, ThreadOption.BackgroundThread);
			eventAggregator.GetEvent<IceResurfacingChanged>()
				.Subscribe(HandleIceResurfacingChanged, ThreadOption.BackgroundThread);

			eventAggregator.GetEvent<RemoveRaceInfoEvent>()
				.Subscribe(HandleRemoveRaceInfoEvent, ThreadOption.BackgroundThread);

			eventAggregator.GetEvent<RemoveProgressInfoEvent>()
				.Subscribe(HandleRemoveProgressInfoEvent, ThreadOption.BackgroundThread);
		}

		/// <summary>
		/// Creates a publisher only to read the segment's current progress screen number;
		/// SetScoreboardScreenNameAndNumber uses it once to seed its counter.
		/// </summary>
		private int GetProgressScoreboardNumber(int segmentId)
		{
			var tsfLivePublisher = TsfLivePublisherFactory.CreateFor();
			var scoreboardScreenNumber = tsfLivePublisher.GetSegmentProgressScoreboardScreenNumber(segmentId);
			TsfLivePublisherFactory.Dispose(tsfLivePublisher);
			return scoreboardScreenNumber;
		}

		private void HandleClockChanged(ClockInformation clockInformation)
		{
			// Time is published on every tick, before the stop check, using the unit and
			// participant recorded by earlier events.
			TransportTime.PublishTime(_unitId, _participantId, clockInformation);

			// Competitor is not running => Competitor has stopped = > RaceEvent = FINISHED
			if (_competitorResultId > 0 && clockInformation.ClockType == ServiceContracts.RunPerformance.ClockType.RunPerformance &&
			    clockInformation.IsRunning == false)
			{
				// For example, with competitor result 42 current and a run-performance clock
				// reporting not running at 2:40, this builds a StopPerformance result for 42 with
				// stopped time 2:40 and handles it synchronously on the clock's thread.
				var resultInformation = new ResultInformation
				{
					CompetitorResultId = _competitorResultId,
					Result = ResultType.StopPerformance,
					StoppedTime = clockInformation.RunningTimeSpan,
					SegmentId = _segmentId
				};

				HandleResultChanged(resultInformation);
			}
		}

		private void HandleIceResurfacingChanged(IceResurfacingInformation iceResurfacingInformation)
		{
			var tsfLivePublisher = TsfLivePublisherFactory.CreateFor();
			tsfLivePublisher.PublishRaceInfoIceResurfacing(iceResurfacingInformation.SegmentId, iceResurfacingInformation.WarmupGroup,
				iceResurfacingInformation.IceResurfacing, iceResurfacingInformation.ScheduleStatus);
			TsfLivePublisherFactory.Dispose(tsfLivePublisher);
		}

		private void HandleRemoveProgressInfoEvent(RemoveProgressInfoEventArgs args)
		{
			var tsfLivePublisher = TsfLivePublisherFactory.CreateFor();
			tsfLivePublisher.RemoveAllProgressInfoFor(args.SegmentId);
			TsfLivePublisherFactory.Dispose(tsfLivePublisher);
		}

		private void HandleRemoveRaceInfoEvent(RemoveRaceInfoEventArgs args)
		{
			var tsfLivePublisher = TsfLivePublisherFactory.CreateFor();
			// Competitor entries clear all race info of the segment, while warmup and ice
			// resurfacing entries remove only the one identified by args.Number.
			switch (args.Type)
			{
				case TimeSchedule.TimeEntry.Types.Competitor:
					tsfLivePublisher.RemoveAllRaceInfoFor(args.SegmentId);
					break;
				case TimeSchedule.TimeEntry.Types.Warmup:
					tsfLivePublisher.RemoveWarmupGroupRaceInfo(args.SegmentId, args.Number);
					break;
				case TimeSchedule.TimeEntry.Types.IceResurfacing:
					tsfLivePublisher.RemoveIceResurfacingRaceInfo(args.SegmentId, args.Number);
					break;
				default:
					return;
			}

			TsfLivePublisherFactory.Dispose(tsfLivePublisher);
		}

		/// <summary>
		/// Status and screen fields are updated synchronously before Task.Run; the publishing calls
		/// then run on a task, and the follow-up TV or scoreboard command runs in ContinueWith
		/// after that task ends. The lambdas read the fields when they execute, not when they are
		/// queued.
		/// </summary>
		private void HandleResultChanged(ResultInformation resultInformation)
		{
			var tsfLivePublisher = TsfLivePublisherFactory.CreateFor();
			switch (resultInformation.Result)
			{
				case ResultType.ShowName:
					SetCompetitorStatus("ON_ICE");
					// Selects the PRESENT_SKATER screen, so the presentation progress carries that
					// name and its advanced number.
					SetScoreboardScreenNameAndNumber(resultInformation.SegmentId, ScoreboardScreenType.ShowName);
					Task.Run(() =>
					{
						tsfLivePublisher.PublishSegmentResult(resultInformation.SegmentId);
						tsfLivePublisher.PublishRaceInfo(resultInformation.CompetitorResultId,
							global::MelbeVex.Infrastructure.DomainModel.Competition.Segment.ScheduleStatus.Presenting);
						tsfLivePublisher.PublishSegmentProgress(resultInformation.CompetitorResultId, _competitorStatus, _scoreboardScreenName,
							_scoreboardScreenNumber);
					}).ContinueWith(_ =>
					{
						// Runs after the publishing task whether or not it completed successfully,
						// because ContinueWith is given no continuation options.
						tsfLivePublisher.PublishTvCommandWithRsc(resultInformation.SegmentId, TvGraphicSceen.CompetitorStatic, _participantId);
						tsfLivePublisher.PublishScbCommandWithRsc(resultInformation.SegmentId, ScbGraphicScreen.CompetitorStatic,
							_participantId);
					});
					break;

				case ResultType.StartPerformance:
					SetCompetitorStatus("STARTED");
					Task.Run(() =>
					{
						tsfLivePublisher.PublishRaceInfo(resultInformation.CompetitorResultId,
							global::MelbeVex.Infrastructure.DomainModel.Competition.Segment.ScheduleStatus.Running);
						tsfLivePublisher.PublishSegmentProgress(resultInformation.CompetitorResultId, _competitorStatus, _scoreboardScreenName,
							_scoreboardScreenNumber);
					}).ContinueWith(_ =>
					{
						tsfLivePublisher.PublishTvCommandWithRsc(resultInformation.SegmentId, TvGraphicSceen.Clock, _participantId);
					});
					break;
				case ResultType.StopPerformance:
					SetCompetitorStatus("FINISHED");
					Task.Run(() =>
					{
						// Only race info is published here, with the stopped time taken from the
						// result; segment progress is not republished for a stop.
						tsfLivePublisher.PublishRaceInfo(resultInformation.CompetitorResultId,
							global::MelbeVex.Infrastructure.DomainModel.Competition.Segment.ScheduleStatus.Performance,
							resultInformation.StoppedTime);
					}).ContinueWith(_ =>
					{
						tsfLivePublisher.PublishTvCommandWithRsc(resultInformation.SegmentId, TvGraphicSceen.Clock, _participantId);
					});
					break;
				case ResultType.CompleteScore:
					SetCompetitorStatus("SCORED");
					SetScoreboardScreenNameAndNumber(resultInformation.SegmentId, ScoreboardScreenType.CompleteScore);
					Task.Run(() =>
					{
						tsfLivePublisher.PublishSegmentResult(resultInformation.SegmentId);
						tsfLivePublisher.PublishSegmentProgress(resultInformation.CompetitorResultId, _competitorStatus, _scoreboardScreenName,
							_scoreboardScreenNumber, true);
						tsfLivePublisher.PublishRaceInfo(resultInformation.CompetitorResultId,
							global::MelbeVex.Infrastructure.DomainModel.Competition.Segment.ScheduleStatus.Scored);
					}).ContinueWith(_ =>
					{
						// Without HasScored, race info and progress are still published as scored,
						// but the result graphics are not shown on TV or the scoreboard.
						if (!resultInformation.HasScored)
						{
							return;
						}

						tsfLivePublisher.PublishTvCommandWithRsc(resultInformation.SegmentId, TvGraphicSceen.StarterResult, _participantId);
						tsfLivePublisher.PublishScbCommandWithRsc(resultInformation.SegmentId, ScbGraphicScreen.StarterResult, _participantId);
					});
					break;
				case ResultType.AbortPerformance:
					// Abort leaves the competitor status and screen fields unchanged and only
					// republishes the segment result.
					tsfLivePublisher.PublishSegmentResult(resultInformation.SegmentId);
					break;
				case ResultType.CompetitorSubs:
					tsfLivePublisher.PublishSegmentResultOfficial(resultInformation.SegmentId);
					break;
				case ResultType.StatusChanged:
					// Allow manual changes for status scored, starting etc.
					if (!string.IsNullOrEmpty(_competitorStatus) && string.Equals(_competitorStatus, "SCORED") != true)
					{
						tsfLivePublisher.PublishSegmentProgress(resultInformation.CompetitorResultId,
							_competitorStatus, _scoreboardScreenName, _scoreboardScreenNumber);
					}

					break;
				case ResultType.CurrentSkaterChanged:
					// Only an ice resurfacing entry with a positive number is checked against the
					// bus; the lookup uses the segment and the resurfacing number.
					if (resultInformation.Type == TimeSchedule.TimeEntry.Types.IceResurfacing && resultInformation.IceResurfacing > 0)
					{
						// The race info ice resurfacing can by null in the TSF bus, due to an lost event (gui-expert to backend) 
						// and from this the race info ice resurfacing widget is not shown
						// With this check we add the race info ice resurfacing if not already available in the TSF bus
						var raceInfo = tsfLivePublisher.GetIceResurfacingRaceInfoFromBus(resultInformation.SegmentId, resultInformation.IceResurfacing);
						if (raceInfo is null)
						{
							tsfLivePublisher.PublishRaceInfoIceResurfacing(resultInformation.SegmentId,
								resultInformation.WarmupGroup,
								resultInformation.IceResurfacing,
								global::MelbeVex.Infrastructure.DomainModel.Competition.Segment.ScheduleStatus.Presenting);
						}
					}

					// The current competitor is recorded for every CurrentSkaterChanged; the
					// participant id is looked up only for a positive result id, otherwise it is
					// cleared.
					_competitorResultId = resultInformation.CompetitorResultId;
					_segmentId = resultInformation.SegmentId;
					_participantId = resultInformation.CompetitorResultId > 0
						? tsfLivePublisher.GetParticipantId(resultInformation.CompetitorResultId)
						: string.Empty;
					break;
			}

			TsfLivePublisherFactory.Dispose(tsfLivePublisher);
		}

		private void HandleScoreboardScreenPublish(ScoreboardScreenPublishEventArgs args)
		{
			var scoreboardScreenType = args.Type;
			// A None screen type publishes nothing and leaves the screen name and number
			// untouched.
			if (scoreboardScreenType == ScoreboardScreenType.None)
			{
				return;
			}

			var scoreboardSortOrder = string.Empty;
			// Only warmup group screens carry a sort order, converted from the warmup group; every
			// other screen sends an empty one.
			if (scoreboardScreenType == ScoreboardScreenType.WarmupGroup)
			{
				scoreboardSortOrder = args.WarmupGroup.ToTsfSortOrder();
			}

			var segmentId = args.SegmentId;
			// The name and number are advanced before publishing, so the publisher receives the
			// new values.
			SetScoreboardScreenNameAndNumber(segmentId, scoreboardScreenType);
			var tsfLivePublisher = TsfLivePublisherFactory.CreateFor();
			tsfLivePublisher.PublishSegmentProgressScoreboardScreen(segmentId, _scoreboardScreenName, _scoreboardScreenNumber,
				scoreboardSortOrder);
			TsfLivePublisherFactory.Dispose(tsfLivePublisher);
		}

		private void HandleSegmentInformationChanged(SegmentInformation segmentInformation)
		{
			var tsfLivePublisher = TsfLivePublisherFactory.CreateFor();
			switch (segmentInformation.SegmentChange)
			{
				// Only enabling or disabling a segment for the tournament has an effect; any other
				// change creates and disposes a publisher without publishing anything.
				case SegmentChangeType.EnabledForTournament:
				case SegmentChangeType.DisabledForTournament:
					tsfLivePublisher.UpdateTournamentNodes(segmentInformation.SegmentId);
					break;
			}

			TsfLivePublisherFactory.Dispose(tsfLivePublisher);
		}

		private void HandleSelectSegment(global::MelbeVex.Infrastructure.DomainModel.Competition.Segment segment)
		{
			var tsfLivePublisher = TsfLivePublisherFactory.CreateFor();
			// The unit id of the selected segment is kept for all later clock publishes until
			// another segment is selected.
			_unitId = tsfLivePublisher.GetUnitId(segment.Id);
			TsfLivePublisherFactory.Dispose(tsfLivePublisher);
		}

		private void HandleWarmupGroupChanged(WarmupGroupInformation warmupGroupInformation)
		{
			var tsfLivePublisher = TsfLivePublisherFactory.CreateFor();
			tsfLivePublisher.PublishUpdateWarmupGroup(warmupGroupInformation.SegmentId,
				warmupGroupInformation.WarmupGroup, warmupGroupInformation.ScheduleStatus);
			TsfLivePublisherFactory.Dispose(tsfLivePublisher);
		}

		private void SetCompetitorStatus(string status)
		{
			_competitorStatus = status;
		}

		/// <summary>
		/// Maps the screen type to its TSF screen name, with unmapped types giving an empty name. A
		/// repeat of the previous name increments the number, and a different name resets it to 0.
		/// For example, ShowName gives 0, a second ShowName gives 1, and CompleteScore then gives
		/// 0.
		/// </summary>
		private void SetScoreboardScreenNameAndNumber(int segmentId, ScoreboardScreenType type)
		{
			var screenName = type switch
			{
				ScoreboardScreenType.ShowName => "PRESENT_SKATER",
				ScoreboardScreenType.CompleteScore => "SCORE",
				ScoreboardScreenType.IntermediateResults => "SCORE_IND",
				ScoreboardScreenType.TeamIntermediateResult => "SCORE_IND_TEAM",
				ScoreboardScreenType.CompetitionTitle => "COMP_TITLE",
				ScoreboardScreenType.ShowClock => "SHOW_CLOCK",
				ScoreboardScreenType.ClearClock => "CLEAR_CLOCK",
				ScoreboardScreenType.Clear => "CLEAR",
				ScoreboardScreenType.Schedule => "SCHEDULE",
				ScoreboardScreenType.StartList => "START_LIST",
				ScoreboardScreenType.SegmentResult => "SCORE_RESULT",
				ScoreboardScreenType.TeamResult => "SCORE_RESULT_TEAM",
				ScoreboardScreenType.WarmupGroup => "WARMUP_GROUP",
				ScoreboardScreenType.Officials => "OFFICIALS",
				ScoreboardScreenType.Judges => "JUDGES",
				ScoreboardScreenType.SeasonBests => "SEASON_BESTS",
				ScoreboardScreenType.SeasonBestsInSegment => "SEASON_BESTS_SEG",
				ScoreboardScreenType.SkaterNames => "SKATERS",
				_ => string.Empty
			};

			// The seed is fetched only while the sentinel is still in place, which is the first
			// call. On that call the stored name is empty, so a mapped name resets the seed to 0
			// at once, and only an unmapped (empty) name increments it.
			if (_scoreboardScreenNumber == int.MinValue)
			{
				_scoreboardScreenNumber = GetProgressScoreboardNumber(segmentId);
			}

			if (string.Equals(_scoreboardScreenName, screenName)) // StarterPresent => StarterPresent, StarterScore => StarterScore and so on
			{
				_scoreboardScreenNumber++;
			}
			else
			{
				_scoreboardScreenNumber = 0; // StarterPresent => StarterScore => 0
			}


			// Stored last so the next call compares against this screen.
			_scoreboardScreenName = screenName;
		}
	}
}
