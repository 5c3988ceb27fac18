/*
 * Television automatic screen button that targets the CurrentResult screen and allows sending only
 * once a segment is known.
 */
using Prism.Events;
using ServiceContracts.SignalR;
using ServiceContracts.ScoreBoard;
using MelbeVex.Ui.Television.ViewModels.Buttons;

namespace MelbeVex.Ui.Television.ViewModels.General
{
    public class TvSendCurrentResultViewModel : TelevisionAutomaticScreen
    {
        protected override Screen Screen => Screen.CurrentResult;

        public TvSendCurrentResultViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory) : base(eventAggregator, serviceFactory)
        {
        }

        /// <summary>
        /// Uses a lifted comparison: a null Segment gives a null Id, and null &gt; 0 is false.
        /// Example: Id 0 returns false, Id 7 returns true.
        /// </summary>
        public override bool CanSend()
        {
            return Segment?.Id > 0;
        }
    }
}
