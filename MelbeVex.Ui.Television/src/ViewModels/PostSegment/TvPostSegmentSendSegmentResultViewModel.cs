using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Television.Properties;
using MelbeVex.Ui.Television.Views.PostSegment;
using Prism.Events;
using ServiceContracts.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using DevExpress.Mvvm;
using SegmentDto = ServiceContracts.Events.Segments.SegmentDto;

namespace MelbeVex.Ui.Television.ViewModels.PostSegment
{
	/// <summary>
	///     ViewModel for the button to send the segment result.
	/// </summary>
	/// <seealso cref="TvPostSegmentSendSegmentResultView" />
	public class TvPostSegmentSendSegmentResultViewModel : ViewModelBase
    {
        /// <summary>
        /// Signal R connection for the external televisions.
        /// </summary>
        private readonly IHubProxy _televisionControlHub;

        public string ButtonContent
        {
            get => _buttonContent;
            set { _buttonContent = value; RaisePropertyChanged(); }
        }
        
		private SegmentDto _segment;

		/// <summary>
		///	   Command to send the segment result.
		/// </summary>
        public ICommand CommandSend { get; }
        private string _buttonContent;


        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="eventAggregator">Magic prism thing.</param>
        /// <param name="serviceFactory">Factory to gain the required signalR connections.</param>
        /// <see cref="TvPostSegmentSendSegmentResultView"/>
        public TvPostSegmentSendSegmentResultViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
			_televisionControlHub = serviceFactory.GetTelevisionControlHub();
			CommandSend = new DelegateCommand(OnSendSegmentResult);
			eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
            // The backing field is set directly because no binding reads it yet during
            // construction.
            _buttonContent = Resources.SegmentResult;
		}

        /// <summary>
        /// Is raised by the selection of an item in a competition tree.
        /// </summary>
        /// <param name="args">The <see cref="SelectedCompetitionTreeItemChangedArgs"/> describing the events</param>
        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            // Null when no segment is selected; the send command then does nothing.
            _segment = args.SelectedSegment;

            // Despite the name, this is any selected competition, team or individual.
            var teamCompetition = args.SelectedCompetition;

            // "Final result" is shown only for a medal segment of an individual competition; team
            // competitions and missing selections keep "Segment result".
            ButtonContent = _segment != null && _segment.IsMedalSegment && teamCompetition != null && !teamCompetition.IsTeamCompetition
                ? Resources.FinalResult
                : Resources.SegmentResult;
        }

        private async void OnSendSegmentResult()
        {
			if (_segment == null)
			{
				return;
			}

			// Always the Results screen, even for an unfinished segment.
			var request = new PresentAutomaticScreenRequest
			{
				Screen = Screen.SegmentResult,
				SegmentId = _segment.Id
			};
            await _televisionControlHub.Invoke(nameof(ServiceContracts.Television.ITelevisionControlHub.PresentAutomaticScreens), request);
        }

    }
}
