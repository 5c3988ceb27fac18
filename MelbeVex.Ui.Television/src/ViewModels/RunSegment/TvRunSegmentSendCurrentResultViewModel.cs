using Prism.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using MelbeVex.Ui.Television.ViewModels.Buttons;
using MelbeVex.Ui.Television.Views.General;

namespace MelbeVex.Ui.Television.ViewModels.RunSegment
{
    /// <summary>
    ///     ViewModel for the television button to send the current results.
    /// </summary>
    /// <see cref="TvSendCurrentResultView" />
    public class TvRunSegmentSendCurrentResultViewModel : TelevisionAutomaticScreen
    {
        /// <inheritdoc />
        protected override Screen Screen => Segment?.SegmentStatus == ScheduleStatusDto.Finished ? Screen.SegmentResult : Screen.RankLineThrower;

        /// <inheritdoc />
        public TvRunSegmentSendCurrentResultViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory) : base(eventAggregator, serviceFactory)
        {
        }
    }
}
