using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Television.Views.PostSegment;
using DevExpress.Mvvm;
using Prism.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;
using SegmentDto = ServiceContracts.Events.Segments.SegmentDto;

namespace MelbeVex.Ui.Television.ViewModels.PostSegment
{
	/// <summary>
	///     ViewModel of the TvSendPodium UserControl.
	/// </summary>
	/// <seealso cref="TvSendPodiumView" />
	public class TvSendPodiumViewModel : ExtendedBaseViewModel
    {
        /// <summary>
        /// Signal R connection for the external televisions.
        /// </summary>
        private readonly IHubProxy _televisionControlHub;
        /// <summary>
        /// The CanExecute check uses this field, so the podium cannot be sent without a segment.
        /// </summary>
        private SegmentDto _segment;
        private bool _showSendButton;

		/// <summary>
		///	   Command to send the podium.
		/// </summary>
        public ICommand CommandSend { get; }

        /// <summary>
        /// Gets or sets a value indicating whether to show the button or not.
        /// </summary>
        public bool ShowSendButton
        {
            get => _showSendButton;
            set
            {
                _showSendButton = value;
                RaisePropertyChanged(nameof(ShowSendButton));
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="eventAggregator">Magic prism thing.</param>
        /// <param name="serviceFactory">Factory to gain the required signalR connections.</param>
        /// <see cref="TvSendPodiumView"/>
        public TvSendPodiumViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            _televisionControlHub = serviceFactory.GetTelevisionControlHub();
            // CanExecuteChanged is not raised when _segment changes, so the button state can lag
            // behind the selection.
            CommandSend = new DelegateCommand(OnSendPodium, () => _segment != null);
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        /// <summary>
        /// Is raised by the selection of an item in a competition tree.
        /// </summary>
        /// <param name="args">The <see cref="SelectedCompetitionTreeItemChangedArgs"/> describing the events</param>
        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
			_segment = args.SelectedSegment;
            // Hidden only for relay segments; with no segment the button is shown but disabled
            // through CanExecute.
            ShowSendButton = args.SelectedSegment == null || args.SelectedSegment.SegmentType != SegmentTypeDto.Relay;
        }

        private async void OnSendPodium()
        {
	        var request = new PresentVictoryCeremonyRequest
	        {
		        PlaceToShow = Place.Gold,
		        SegmentId = _segment.Id
	        };

			await _televisionControlHub.Invoke(nameof(ServiceContracts.Television.ITelevisionControlHub.PresentVictoryCeremony), request);
        }
    }
}
