/*
 * Receives SignalR hub calls and turns them into television and scoreboard remote commands,
 * full-state topic sends, or direct message-bus actions. Most methods hand their work to Task.Run
 * and return at once, so the caller gets an empty Response, or nothing, before anything is
 * published. Live commands go through a publisher that the factory creates for each call and takes
 * back through its own Dispose. Competition-level state sends share the single point-in-time
 * publisher. Bus-level actions and queries call BusWrapper directly, and Start and Stop connect
 * and disconnect that bus.
 */
using Castle.Core;
using MelbeVex.Infrastructure.Common;
using MelbeVex.SharedCommands;
using MelbeVex.TimingScoringFeed.Bus;
using MelbeVex.TimingScoringFeed.Handling;
using Microsoft.AspNetCore.SignalR;
using NHibernate.Criterion;
using ServiceContracts;
using ServiceContracts.ScoreBoard;
using ServiceContracts.Television;
using ServiceContracts.TimingScoringFeed;
using DradeZa.Calvilia.Distributed.Monitoring.ClientLib.Prometheus;
using System.Threading.Tasks;

namespace MelbeVex.TimingScoringFeed
{
    /// <summary>
    /// Dependencies are public settable properties rather than constructor parameters, so they must
    /// be assigned before Start or any hub method runs; no method checks them for null.
    /// </summary>
    public class TimingScoringFeedHub : Hub, ITimingScoringFeedHub, IStartable
    {
        /// <summary>
        /// Shared by every hub call and by Start/Stop; the query methods read it on the hub thread,
        /// while Clean and ReInit reach it from pool threads.
        /// </summary>
        public IBusWrapper BusWrapper { get; set; }

        public ILoggingWrapper LoggingWrapper { get; set; }

        /// <summary>
        /// Supplies a fresh live publisher for each command; every caller here hands that publisher
        /// back through the factory's Dispose rather than disposing it itself, so the factory
        /// decides how it is released.
        /// </summary>
        public ITsfLivePublisherFactory TsfLivePublisherFactory { get; set; }
        /// <summary>
        /// One instance serves every point-in-time send, so concurrent Send*Topics calls can reach
        /// it from several pool threads at once.
        /// </summary>
        public ITsfPointInTimePublisher TsfPointInTimePublisher { get; set; }

        #region IStartable
        /// <summary>
        /// Part of the Castle IStartable contract: the bus is connected when the component starts
        /// and disconnected again in Stop.
        /// </summary>
        public void Start()
        {
            BusWrapper.Connect();
        }

        public void Stop()
        {
            BusWrapper.Disconnect();
        }
        #endregion

        #region ITimingScoringFeedHub

        public void Clean(Request request)
        {
            // Fire-and-forget: the hub call returns before the clean runs, and an exception thrown
            // inside the task never reaches the caller.
            Task.Run(() => { BusWrapper.Clean(); }); // start a task/thread to not block the hub caller
        }

        /// <summary>
        /// Clear the screen. No results or Message are sent.
        /// </summary>
        /// <param name="request"></param>
        public void Clear(ClearRequest request)
        {
            Task.Run(() => // start a task/thread to not block the hub caller  
            {
                // The publisher lives only for this one command and is returned to the factory
                // right after the publish.
                ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                // Scene None with two empty strings is the television blank-screen command;
                // ClearScoreBoard sends the same shape to the scoreboard.
                currentPublisher.PublishTelevisionCommand(
                    new RemoteCommandFskTv(TvGraphicSceen.None, string.Empty, string.Empty));
                TsfLivePublisherFactory.Dispose(currentPublisher);
            });  
        }

        public GetPublisherModeResponse GetPublisherMode(Request request)
        {
            // Runs synchronously, unlike most hub methods, so the caller receives the bus's answer
            // directly in IsMaster.
            return new GetPublisherModeResponse { IsMaster = BusWrapper.IsMainPublisher() };
        }

        public PublisherEnvironmentResponse GetTimingScoringFeedEnvironment(PublisherEnvironmentRequest request)
        {
            // Environment, event code and venue code are three separate BusWrapper reads made on
            // the hub thread and returned together.
            return new PublisherEnvironmentResponse
            {
                Environment = BusWrapper.GetEnvironmentString(),
                EventCode = BusWrapper.GetEventCode(),
                VenueCode = BusWrapper.GetVenueCode()
            };
        }

        public void ReInit(Request request)
        {
            // Same fire-and-forget pattern as Clean: the caller is not told when the reinit
            // finishes or whether it fails.
            Task.Run(() => { BusWrapper.ReInit(); });
        }

        public Response SendAllCompetitionTopics(SendAllCompetitionTopicsRequest request)
        {
            // The empty Response returned below only confirms that the work was queued, not that
            // any topic was published.
            Task.Run(() => // start a task/thread to not block the hub caller    
            {
                // The lambda captures request, so CompetitionId is read when the task runs, after
                // the hub method has already returned.
                TsfPointInTimePublisher.PublishAllStateInfo(request.CompetitionId);
            });
            return new Response();
        }

        public Response SendCommonCodesTopics(SendCommonCodesTopicsRequest request)
        {
            Task.Run(() => // start a task/thread to not block the hub caller    
            {
                // Uses the shared point-in-time publisher, keyed by competition like the all-state
                // send above.
                TsfPointInTimePublisher.PublishCommonCodes(request.CompetitionId);
            });
            return new Response();
        }

        public Response SendMedalPresenterTopics(SendMedalPresenterTopicsRequest request)
        {
            Task.Run(() => // start a task/thread to not block the hub caller    
            {
                // Also goes through the shared point-in-time publisher with the competition id,
                // not through a per-call live publisher.
                TsfPointInTimePublisher.PublishMedalPresenter(request.CompetitionId);
            });
            return new Response();
        }

        public Response SendSegmentResultOfficialTopics(SendSegmentResultTopicsRequest request)
        {
            // Segment-level results go through a per-call live publisher, unlike the
            // competition-level sends that use the shared point-in-time publisher.
            Task.Run(() => // start a task/thread to not block the hub caller   
            {
                ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                // Publishes the official segment result; SendSegmentResultTopics below takes the
                // same request type but calls the plain result publish.
                currentPublisher.PublishSegmentResultOfficial(request.SegmentId);
                TsfLivePublisherFactory.Dispose(currentPublisher);
            });
            return new Response();
        }

        public Response SendSegmentResultTopics(SendSegmentResultTopicsRequest request)
        {
            Task.Run(() => // start a task/thread to not block the hub caller 
            {
                ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                // Same per-call publisher cycle as the official variant: create, publish once for
                // the segment, return to the factory.
                currentPublisher.PublishSegmentResult(request.SegmentId);
                TsfLivePublisherFactory.Dispose(currentPublisher);
            });
            return new Response();
        }


        public Response SendSegmentStartListTopics(SendSegmentStartListTopicsRequest request)
        {
            Task.Run(() => // start a task/thread to not block the hub caller   
            {
                // The start list is keyed by segment but, unlike segment results, goes through the
                // shared point-in-time publisher.
                TsfPointInTimePublisher.PublishSegmentStartList(request.SegmentId);
            });
            return new Response();
        }
        #endregion

        #region IScoreboardCommandReceiver
        public void ShowIntermediateResultTeam(ShowResultTeamRequest request)
        {
            LoggingWrapper.Warn("Not implemented: TSF ShowIntermediateResultTeam");
        }

        public void ShowPresentSkaterScreen(ShowPresentSkaterRequest request)
        {
            LoggingWrapper.Warn("Not implemented: TSF ShowPresentSkaterScreen");
        }

        public void ShowResultSkaterScreen(ShowResultsSkaterRequest request)
        {
            LoggingWrapper.Warn("Not implemented: TSF ShowResultSkaterScreen");
        }

        public void ShowWarmupGroupTelevision(ShowWarmupGroupRequest send)
        {
            Task.Run(() => // start a task/thread to not block the hub caller
            {
                // Each television command builds its own publisher inside the task, so concurrent
                // hub calls never share a live publisher instance.
                ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                // Sends the StartList scene, with the warmup group number passed as its ToString
                // text in the third field.
                currentPublisher.PublishTelevisionCommand(
                    new RemoteCommandFskTv(TvGraphicSceen.StartList, send.ResultSystemCode, send.WarmupGroupNumber.ToString()));
                TsfLivePublisherFactory.Dispose(currentPublisher);
            });
        }
        #endregion

        #region ITelevisionCommandReceiver

        public void ShowTopXAthletesTelevision(ShowTopXAthletesRequest request)
        {
            Task.Run(() => // start a task/thread to not block the hub caller
            {
                ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                // Leaderboard scene for the given result system; the third field stays empty
                // because no athlete is selected.
                currentPublisher.PublishTelevisionCommand(
                    new RemoteCommandFskTv(TvGraphicSceen.Leaderboard, request.ResultSystemCode, string.Empty));
                TsfLivePublisherFactory.Dispose(currentPublisher);
            });
        }

        public void SegmentChangeTelevision(SegmentChangeRequest request)
        {
            Task.Run(() => // start a task/thread to not block the hub caller
            {
                ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                // Signals a segment change to television; SegmentChangeScoreBoard sends the
                // matching scoreboard command.
                currentPublisher.PublishTelevisionCommand(
                    new RemoteCommandFskTv(TvGraphicSceen.SegmentChanged, request.ResultSystemCode, string.Empty));
                TsfLivePublisherFactory.Dispose(currentPublisher);
            });
        }

        public void ShowVictoryCeremonyTelevision(ShowVictoryCeremonyRequest request)
        {
            // The scene is chosen on the hub thread before the task starts, so only the chosen
            // enum value is captured. Gold, Silver and Bronze map to their overlay scenes,
            // NextEntranceWinnerName maps to PopupIntroductions, and Fourth or any other Place
            // keeps this PodiumSpeedSkating default.
            TvGraphicSceen tvGraphicSceen = TvGraphicSceen.PodiumSpeedSkating;
            
            if (request.PlaceToShow == Place.Fourth)
            {
                tvGraphicSceen = TvGraphicSceen.PodiumSpeedSkating;
            }
            else if (request.PlaceToShow == Place.NextEntranceWinnerName)
            {
                tvGraphicSceen = TvGraphicSceen.PopupIntroductions;
            }
            else if (request.PlaceToShow == Place.Gold)
            {
                tvGraphicSceen = TvGraphicSceen.OverlayCeremonyGold;
            }
            else if (request.PlaceToShow == Place.Silver)
            {
                tvGraphicSceen = TvGraphicSceen.OverlayCeremonySilver;
            }
            else if (request.PlaceToShow == Place.Bronze)
            {
                tvGraphicSceen = TvGraphicSceen.OverlayCeremonyBronze;
            }

            Task.Run(() => // start a task/thread to not block the hub caller
            {
                ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                // A null ParticipantId becomes an empty string, so the third field is never null;
                // the scoreboard version of this command always sends an empty third field
                // instead.
                currentPublisher.PublishTelevisionCommand(
                    new RemoteCommandFskTv(tvGraphicSceen, request.ResultSystemCode, request.ParticipantId ?? string.Empty));
                TsfLivePublisherFactory.Dispose(currentPublisher);
            });
        }

        public void ShowIndividualAthleteTelevision(ShowIndividualAthletesRequest request)
        {
            Task.Run(() => // start a task/thread to not block the hub caller
            {
                ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                // PersonIdentifier is passed as given, without the null fallback used for
                // ParticipantId and AccrediationId.
                currentPublisher.PublishTelevisionCommand(
                    new RemoteCommandFskTv(TvGraphicSceen.IntroSkaterInfo, request.ResultSystemCode, request.PersonIdentifier));
                TsfLivePublisherFactory.Dispose(currentPublisher);
            });
        }

        public void ShowIndividualJudgesTelevision(ShowIndividualJudgesRequest request)
        {
            Task.Run(() => // start a task/thread to not block the hub caller
            {
                ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                // Judges list scene, identified by the accreditation identifier from the request.
                currentPublisher.PublishTelevisionCommand(
                    new RemoteCommandFskTv(TvGraphicSceen.JudgesList, request.ResultSystemCode, request.AccreditationIdentifier));
                TsfLivePublisherFactory.Dispose(currentPublisher);
            });
        }

        #endregion

        #region Commands

        public void ShowAutomaticScreenTelevision(ShowAutomaticScreenRequest request)
        {
            // Maps the automatic Screen to a television scene: SegmentResult gives SpeedSkating,
            // IntermediateResults gives LeaderboardAutomatic, StartList gives
            // StartingOrderAutomatic, Judges gives JudgesAutomatic, and IntermediateIndividual
            // gives IntroSkaterInfoAutomatic. Only the chosen branch starts a task.
            if (request.Screen == Screen.SegmentResult)
            {
                Task.Run(() => // start a task/thread to not block the hub caller
                {
                    ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                    currentPublisher.PublishTelevisionCommand(
                        new RemoteCommandFskTv(TvGraphicSceen.SpeedSkating, request.ResultSystemCode, string.Empty));
                    TsfLivePublisherFactory.Dispose(currentPublisher);
                });
            }
            else if (request.Screen == Screen.IntermediateResults)
            {
                Task.Run(() => // start a task/thread to not block the hub caller
                {
                    ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                    currentPublisher.PublishTelevisionCommand(
                        new RemoteCommandFskTv(TvGraphicSceen.LeaderboardAutomatic, request.ResultSystemCode, string.Empty));
                    TsfLivePublisherFactory.Dispose(currentPublisher);
                });
            }
            else if (request.Screen == Screen.StartList)
            {
                Task.Run(() => // start a task/thread to not block the hub caller
                {
                    ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                    currentPublisher.PublishTelevisionCommand(
                        new RemoteCommandFskTv(TvGraphicSceen.StartingOrderAutomatic, request.ResultSystemCode, string.Empty));
                    TsfLivePublisherFactory.Dispose(currentPublisher);
                });
            }
            else if (request.Screen == Screen.Judges)
            {
                Task.Run(() => // start a task/thread to not block the hub caller
                {
                    ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                    currentPublisher.PublishTelevisionCommand(
                        new RemoteCommandFskTv(TvGraphicSceen.JudgesAutomatic, request.ResultSystemCode, string.Empty));
                    TsfLivePublisherFactory.Dispose(currentPublisher);
                });
            }
            else if (request.Screen == Screen.IntermediateIndividual)
            {
                Task.Run(() => // start a task/thread to not block the hub caller
                {
                    ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                    currentPublisher.PublishTelevisionCommand(
                        new RemoteCommandFskTv(TvGraphicSceen.IntroSkaterInfoAutomatic, request.ResultSystemCode, request.AccrediationId ?? string.Empty));
                    TsfLivePublisherFactory.Dispose(currentPublisher);
                });
            }
            else
            {
                LoggingWrapper.Warn("Not implemented: TSF ShowAutomaticScreenTelevision");
            }
        }

        #endregion

        #region IScoreboardCommandReceiver

        public void ClearScoreBoard(ClearRequest request)
        {
            Task.Run(() => // start a task/thread to not block the hub caller
            {
                // Scoreboard counterpart of Clear: scene None with two empty strings, sent through
                // PublishScoreBoardCommand instead of the television command.
                ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                currentPublisher.PublishScoreBoardCommand(
                    new RemoteCommandFskScb(ScbGraphicScreen.None, string.Empty, string.Empty));
                TsfLivePublisherFactory.Dispose(currentPublisher);
            });
        }

        public void SegmentChangeScoreBoard(SegmentChangeRequest request)
        {
            Task.Run(() => // start a task/thread to not block the hub caller
            {
                ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                // Uses the same SegmentChangeRequest as SegmentChangeTelevision, so one request
                // shape drives both outputs.
                currentPublisher.PublishScoreBoardCommand(
                    new RemoteCommandFskScb(ScbGraphicScreen.SegmentChanged, request.ResultSystemCode, string.Empty));
                TsfLivePublisherFactory.Dispose(currentPublisher);
            });
        }

        public void ShowAutomaticScreenScoreBoard(ShowAutomaticScreenRequest request)
        {
            // Handles the same Screen cases as the television method, but maps them to scoreboard
            // scenes; IntermediateIndividual uses SkaterInfoAutomatic here instead of
            // IntroSkaterInfoAutomatic.
            if (request.Screen == Screen.SegmentResult)
            {
                Task.Run(() => // start a task/thread to not block the hub caller
                {
                    ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                    currentPublisher.PublishScoreBoardCommand(
                        new RemoteCommandFskScb(ScbGraphicScreen.SpeedSkating, request.ResultSystemCode, string.Empty));
                    TsfLivePublisherFactory.Dispose(currentPublisher);
                });
            }
            else if (request.Screen == Screen.IntermediateResults)
            {
                Task.Run(() => // start a task/thread to not block the hub caller
                {
                    ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                    currentPublisher.PublishScoreBoardCommand(
                        new RemoteCommandFskScb(ScbGraphicScreen.LeaderboardAutomatic, request.ResultSystemCode, string.Empty));
                    TsfLivePublisherFactory.Dispose(currentPublisher);
                });
            }
            else if (request.Screen == Screen.StartList)
            {
                Task.Run(() => // start a task/thread to not block the hub caller
                {
                    ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                    currentPublisher.PublishScoreBoardCommand(
                        new RemoteCommandFskScb(ScbGraphicScreen.StartingOrderAutomatic, request.ResultSystemCode, string.Empty));
                    TsfLivePublisherFactory.Dispose(currentPublisher);
                });
            }
            else if (request.Screen == Screen.Judges)
            {
                Task.Run(() => // start a task/thread to not block the hub caller
                {
                    ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                    currentPublisher.PublishScoreBoardCommand(
                        new RemoteCommandFskScb(ScbGraphicScreen.JudgesAutomatic, request.ResultSystemCode, string.Empty));
                    TsfLivePublisherFactory.Dispose(currentPublisher);
                });
            }
            else if (request.Screen == Screen.IntermediateIndividual)
            {
                Task.Run(() => // start a task/thread to not block the hub caller
                {
                    ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                    currentPublisher.PublishScoreBoardCommand(
                        new RemoteCommandFskScb(ScbGraphicScreen.SkaterInfoAutomatic, request.ResultSystemCode, request.AccrediationId ?? string.Empty));
                    TsfLivePublisherFactory.Dispose(currentPublisher);
                });
            }
            else
            {
                LoggingWrapper.Warn("Not implemented: TSF ShowAutomaticScreenScoreBoard");
            }
        }
        
        public void ShowIndividualAthleteScoreBoard(ShowIndividualAthletesRequest request)
        {
            Task.Run(() => // start a task/thread to not block the hub caller
            {
                ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                // The scoreboard shows this as AthleteInfo, where television uses IntroSkaterInfo;
                // PersonIdentifier is passed without a null fallback.
                currentPublisher.PublishScoreBoardCommand(
                    new RemoteCommandFskScb(ScbGraphicScreen.AthleteInfo, request.ResultSystemCode, request.PersonIdentifier));
                TsfLivePublisherFactory.Dispose(currentPublisher);
            });
        }

        public void ShowIndividualJudgesScoreBoard(ShowIndividualJudgesRequest request)
        {
            Task.Run(() => // start a task/thread to not block the hub caller
            {
                ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                // JudgesList on the scoreboard, identified by the accreditation identifier from
                // the request.
                currentPublisher.PublishScoreBoardCommand(
                    new RemoteCommandFskScb(ScbGraphicScreen.JudgesList, request.ResultSystemCode, request.AccreditationIdentifier));
                TsfLivePublisherFactory.Dispose(currentPublisher);
            });
        }

        public void ShowTopXAthletesScoreBoard(ShowTopXAthletesRequest request)
        {
            Task.Run(() => // start a task/thread to not block the hub caller
            {
                ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                // Leaderboard scene on the scoreboard; as on television, no athlete identifier is
                // sent.
                currentPublisher.PublishScoreBoardCommand(
                    new RemoteCommandFskScb(ScbGraphicScreen.Leaderboard, request.ResultSystemCode, string.Empty));
                TsfLivePublisherFactory.Dispose(currentPublisher);
            });
        }

        public void ShowVictoryCeremonyScoreBoard(ShowVictoryCeremonyRequest request)
        {
            // Uses the same Place-to-scene mapping as ShowVictoryCeremonyTelevision, with
            // PodiumSpeedSkating as the default for Fourth and any unmatched Place.
            ScbGraphicScreen scbGraphicScreen = ScbGraphicScreen.PodiumSpeedSkating;

            if (request.PlaceToShow == Place.Fourth)
            {
                scbGraphicScreen = ScbGraphicScreen.PodiumSpeedSkating;
            }
            else if (request.PlaceToShow == Place.NextEntranceWinnerName)
            {
                scbGraphicScreen = ScbGraphicScreen.PopupIntroductions;
            }
            else if (request.PlaceToShow == Place.Gold)
            {
                scbGraphicScreen = ScbGraphicScreen.OverlayCeremonyGold;
            }
            else if (request.PlaceToShow == Place.Silver)
            {
                scbGraphicScreen = ScbGraphicScreen.OverlayCeremonySilver;
            }
            else if (request.PlaceToShow == Place.Bronze)
            {
                scbGraphicScreen = ScbGraphicScreen.OverlayCeremonyBronze;
            }

            Task.Run(() => // start a task/thread to not block the hub caller
            {
                ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                // Unlike the television ceremony command, the third field is always empty here, so
                // ParticipantId is never sent to the scoreboard.
                currentPublisher.PublishScoreBoardCommand(
                    new RemoteCommandFskScb(scbGraphicScreen, request.ResultSystemCode, string.Empty));
                TsfLivePublisherFactory.Dispose(currentPublisher);
            });
        }

        public void ShowWarmupGroupScoreBoard(ShowWarmupGroupRequest send)
        {
            Task.Run(() => // start a task/thread to not block the hub caller
            {
                ITsfLivePublisher currentPublisher = TsfLivePublisherFactory.CreateFor();
                // Same payload as the television warmup command: the StartList scene plus the
                // group number as text.
                currentPublisher.PublishScoreBoardCommand(new RemoteCommandFskScb(
                    ScbGraphicScreen.StartList, send.ResultSystemCode, send.WarmupGroupNumber.ToString()));
                TsfLivePublisherFactory.Dispose(currentPublisher);
            });

        }
        #endregion
    }
}
