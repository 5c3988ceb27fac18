/*
 * Television automatic screen button for the CompetitionTitle screen, enabled only for a segment
 * with a positive id.
 */
using Prism.Events;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using MelbeVex.Ui.Television.ViewModels.Buttons;

namespace MelbeVex.Ui.Television.ViewModels.General
{
    public class TvSendSegmentTitleViewModel : TelevisionAutomaticScreen
    {
        protected override Screen Screen => Screen.CompetitionTitle;

        public TvSendSegmentTitleViewModel(IEventAggregator eventAggregator, IServiceFactory factory) : base(eventAggregator, factory)
        {
        }

        /// <summary>
        /// When Segment is null, the comparison is null &gt; 0, which is false, so sending stays
        /// disabled.
        /// </summary>
        public override bool CanSend()
        {
            return Segment?.Id > 0;
        }
    }
}
