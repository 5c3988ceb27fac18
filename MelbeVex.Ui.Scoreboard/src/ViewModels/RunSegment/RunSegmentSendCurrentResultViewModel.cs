/*
 * Automatic screen button that sends the intermediate results screen; selection tracking,
 * visibility and sending come from ScoreBoardAutomaticScreen.
 */
using MelbeVex.Ui.Scoreboard.ViewModels.Buttons;
using Prism.Events;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Scoreboard.ViewModels.RunSegment
{
    public class RunSegmentSendCurrentResultViewModel : ScoreBoardAutomaticScreen
    {
        protected override Screen Screen => Screen.IntermediateResults;

        public RunSegmentSendCurrentResultViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory) : base(eventAggregator, serviceFactory)
        {
        }
    }
}
