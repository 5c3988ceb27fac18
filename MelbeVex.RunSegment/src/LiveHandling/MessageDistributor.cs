/*
 * Turns result-change events into live-score publications. The constructor subscribes to
 * ResultChanged, and each event's result type selects a handler that combines MessagesToBeSend
 * flags. Send passes that set first to the segment-wide messages (start lists, current skater,
 * ranking) and then to the per-competitor ones (judges, technical panel, bonus, deduction, first
 * score). Message creators come from LiveMessageFactory and are handed back to it with Dispose
 * after use. The injected properties must be set before the first event arrives, because every
 * handler uses LiveMessageFactory and several use RunSegmentCache.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Event.Results;
using MelbeVex.RunSegment.DtoConverter;
using Prism.Events;
using ServiceContracts.Publisher;
using ServiceContracts.Publisher.LiveScores;
using System;
using System.Linq;

namespace MelbeVex.RunSegment.LiveHandling
{
    public class MessageDistributor
    {
        /// <summary>
        /// Each member is a separate bit, so handlers combine them with | and the senders test them
        /// one by one with HasFlag.
        /// </summary>
        [Flags]
        private enum MessagesToBeSend
        {
            StartList = 1 << 0,
            Ranking = 1 << 1,
            JudgesScores = 1 << 2,
            TechnicalPanel = 1 << 3,
            ShowName = 1 << 4,
            Deduction = 1 << 5,
            CurrentSkater = 1 << 6,
            FirstScore = 1 << 7
        }

        /// <summary>
        /// Caps the shortened start list at 10 competitors that still have no result.
        /// </summary>
        private const int MAX_LIST_ELEMENTS = 10;
        private readonly ILive _live;
        public ILiveMessageCreatorFactory LiveMessageFactory { get; set; }
        public ILoggingWrapper LoggingWrapper { get; set; }
        public IRunSegmentCache RunSegmentCache { get; set; }


        public MessageDistributor(ILive live, IEventAggregator eventAggregator)
        {
            _live = live;
            // From here on, each ResultChanged event is handled on a Prism background thread. The
            // property-injected members are first used in those handlers, not in this constructor.
            eventAggregator.GetEvent<ResultChanged>().Subscribe(HandleResultChanged, ThreadOption.BackgroundThread);
        }

        private void HandleResultChanged(ResultInformation resultInformation)
        {
            // CompleteScore and RankingChanged send the same full set. Result types not listed
            // here are ignored.
            switch (resultInformation.Result)
            {
                case ResultType.TechnicalPanelInput: SendTechnicalPanelInput(resultInformation); break;
                case ResultType.JudgesInput: SendJudgesInput(resultInformation); break;
                case ResultType.CompleteScore: SendCompleteScore(resultInformation); break;
                case ResultType.RankingChanged: SendCompleteScore(resultInformation); break;
                case ResultType.ShowName: SendShowName(resultInformation); break;
                case ResultType.StatusChanged: SendStatusChanged(resultInformation); break;
                case ResultType.Deduction: SendDeductionInput(resultInformation); break;
                case ResultType.StartListChanged: SendStartList(resultInformation); break;
                case ResultType.CurrentSkaterChanged: SendCurrentSkater(resultInformation); break;
                case ResultType.SegmentChanged: SendScoringData(resultInformation); break;
            }
        }

        /// <summary>
        /// For every flag combination, segment messages go out before competitor messages.
        /// </summary>
        private void Send(MessagesToBeSend messages, ResultInformation resultInformation)
        {
            SendSegmentMessages(messages, resultInformation);
            SendCompetitorMessages(messages, resultInformation);            
        }

        private void SendCompetitorMessages(MessagesToBeSend messages, ResultInformation resultInformation)
        {
            if (messages.HasFlag(MessagesToBeSend.JudgesScores)
            || messages.HasFlag(MessagesToBeSend.TechnicalPanel)
            || messages.HasFlag(MessagesToBeSend.Deduction)
            || messages.HasFlag(MessagesToBeSend.CurrentSkater)
            || messages.HasFlag(MessagesToBeSend.FirstScore))
            {
                // The creator is bound to the event's segment and competitor result, so every
                // message below describes that one competitor. It is built only when at least one
                // competitor flag is set.
                var creator = LiveMessageFactory.CreateCompetitor(resultInformation.SegmentId, resultInformation.CompetitorResultId);
                if (messages.HasFlag(MessagesToBeSend.JudgesScores))
                {
                    var scores = creator.CreateJudgesInformation();
                    scores.RefreshAnnouncerOnly = resultInformation.RefreshAnnouncerOnly;
                    _live.PublishGivenScores(scores);
                }

                // Technical panel changes are always followed by the bonus information from the
                // same creator.
                if (messages.HasFlag(MessagesToBeSend.TechnicalPanel))
                {
                    var technicalPanelDetails = creator.CreateTechnicalPanel();
                    technicalPanelDetails.RefreshAnnouncerOnly = resultInformation.RefreshAnnouncerOnly;
                    _live.PublishTechnicalPanelChanges(technicalPanelDetails);

                    var bonusDetails = creator.CreateBonusInformation();
                    _live.PublishBonusChanges(bonusDetails);
                }

                if (messages.HasFlag(MessagesToBeSend.Deduction))
                {
                    var deductionDetails = creator.CreateDeductionInformation();
                    _live.PublishDeductionChanges(deductionDetails);
                }
               
                if (messages.HasFlag(MessagesToBeSend.FirstScore))
                {                   
                    // FirstScore takes no payload and only signals the live service.
                    _live.FirstScore();
                }

                // The creator goes back to the factory once all selected messages are published.
                LiveMessageFactory.Dispose(creator);
            }
        }

        private void SendCompleteScore(ResultInformation resultInformation)
        {            
            // This sends every flag except ShowName. Unlike the start-list, current-skater and
            // status handlers, it makes no check against the cached segment, so scores of any
            // segment are sent.
            Send(MessagesToBeSend.StartList
                |MessagesToBeSend.Ranking
                |MessagesToBeSend.JudgesScores
                |MessagesToBeSend.TechnicalPanel
                |MessagesToBeSend.Deduction
                |MessagesToBeSend.CurrentSkater
                |MessagesToBeSend.FirstScore, resultInformation);
        }

        private void SendCurrentSkater(ResultInformation resultInformation)
        {
            // Events for a segment other than the one held in RunSegmentCache are dropped.
            if (resultInformation.SegmentId != RunSegmentCache.GetSegmentId())
                return;

            Send(MessagesToBeSend.Ranking
                | MessagesToBeSend.JudgesScores
                | MessagesToBeSend.TechnicalPanel
                | MessagesToBeSend.Deduction
                | MessagesToBeSend.CurrentSkater, resultInformation);
        }

        private void SendDeductionInput(ResultInformation resultInformation)
        {
            Send(MessagesToBeSend.Deduction, resultInformation);
        }


        private void SendJudgesInput(ResultInformation resultInformation)
        {
            Send(MessagesToBeSend.JudgesScores
                |MessagesToBeSend.Deduction, resultInformation);
        }

        private void SendScoringData(ResultInformation resultInformation)
        {
            // Sends the same set as SendTechnicalPanelInput.
            Send(MessagesToBeSend.JudgesScores
                |MessagesToBeSend.TechnicalPanel
                |MessagesToBeSend.Deduction, resultInformation);
        }

        private void SendSegmentMessages(MessagesToBeSend messages, ResultInformation resultInformation)
        {
            if (messages.HasFlag(MessagesToBeSend.StartList)
            || messages.HasFlag(MessagesToBeSend.ShowName)
            || messages.HasFlag(MessagesToBeSend.CurrentSkater))
            {
                // One start-list creator serves all three segment flags. The start list is built
                // even when only ShowName is set.
                var creator = LiveMessageFactory.CreateStartList(resultInformation.SegmentId);
                var startList = creator.CreateStartList();
                startList.RefreshAnnouncerOnly = resultInformation.RefreshAnnouncerOnly;

                if (messages.HasFlag(MessagesToBeSend.StartList))
                {
                    _live.PublishStartListChanges(startList);
                    // The shortened list keeps only CompetitorItem entries whose Result is null or
                    // empty, in start-list order, and then takes the first MAX_LIST_ELEMENTS. For
                    // example, with 14 such skaters the first 10 are sent.
                    var competitorItems = startList.StartList
                        .Where(s => s is CompetitorItem x && string.IsNullOrEmpty(x.Result))
                        .Take(MAX_LIST_ELEMENTS);
                    _live.PublishShortenedStartListChanges(new StartListChanges() { StartList = competitorItems.ToList() });
                }

                // ShowName builds the highlighted current-skater list, logs the selected order ID
                // and publishes the list.
                if (messages.HasFlag(MessagesToBeSend.ShowName))
                {
                    var currentSkaterList = creator.CreateCurrentSkater();
                    // Unlike the CurrentSkater branch, RefreshAnnouncerOnly is not copied here;
                    // the list is marked to highlight the competitor instead.
                    currentSkaterList.HighlightCompetitor = true;
                    LoggingWrapper.Info("Selected start list order ID: " + currentSkaterList.SelectedOrderId);
                    _live.PublishCurrentSkaterChanges(currentSkaterList);
                }

                if (messages.HasFlag(MessagesToBeSend.CurrentSkater))
                {
                    var currentSkaterList = creator.CreateCurrentSkater();
                    currentSkaterList.RefreshAnnouncerOnly = resultInformation.RefreshAnnouncerOnly;
                    _live.PublishCurrentSkaterChanges(currentSkaterList);

                    // This is the same shortened list as in the StartList branch. A set with both
                    // flags, such as the one from SendStartList, therefore publishes it twice.
                    var competitorItems = startList.StartList
                        .Where(s => s is CompetitorItem x && string.IsNullOrEmpty(x.Result))
                        .Take(MAX_LIST_ELEMENTS);
                    _live.PublishShortenedStartListChanges(new StartListChanges() { StartList = competitorItems.ToList() });
                }

                LiveMessageFactory.Dispose(creator);
            }

            if (messages.HasFlag(MessagesToBeSend.Ranking))
            {
                // Ranking does not use the start-list creator. The factory returns an array of
                // creators for the segment, each creator sends its own ranking, and all of them
                // are disposed together.
                var creators = LiveMessageFactory.CreateRanking(resultInformation.SegmentId);
                Array.ForEach(creators, creator => creator.SendRanking(resultInformation.RefreshAnnouncerOnly));
                LiveMessageFactory.Dispose(creators);
            }
        }

        private void SendShowName(ResultInformation resultInformation)
        {
            Send(MessagesToBeSend.ShowName, resultInformation);
        }

        private void SendStartList(ResultInformation resultInformation)
        {
            if (resultInformation.SegmentId != RunSegmentCache.GetSegmentId())
                return;

            // A start-list change resends everything except FirstScore and ShowName, and only for
            // the cached segment.
            Send(MessagesToBeSend.StartList
                | MessagesToBeSend.Ranking
                | MessagesToBeSend.JudgesScores
                | MessagesToBeSend.TechnicalPanel
                | MessagesToBeSend.Deduction
                | MessagesToBeSend.CurrentSkater, resultInformation);
        }

        private void SendStatusChanged(ResultInformation resultInformation)
        {
            if (resultInformation.SegmentId != RunSegmentCache.GetSegmentId())
                return;

            // A status change refreshes only the start list and the ranking.
            Send(MessagesToBeSend.StartList
                |MessagesToBeSend.Ranking, resultInformation);
        }

        private void SendTechnicalPanelInput(ResultInformation resultInformation)
        {
            // Sends the same set as SendScoringData.
            Send(MessagesToBeSend.JudgesScores
                |MessagesToBeSend.TechnicalPanel
                |MessagesToBeSend.Deduction, resultInformation);
        }
    }
}
