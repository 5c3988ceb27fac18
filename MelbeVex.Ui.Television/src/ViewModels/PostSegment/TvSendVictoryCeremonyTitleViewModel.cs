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
	///     ViewModel of the TvSendVictoryCeremonyTitle UserControl.
	/// </summary>
	/// <seealso cref="TvSendVictoryCeremonyTitleView" />
	public class TvSendVictoryCeremonyTitleViewModel : ExtendedBaseViewModel
    {
        /// <summary>
        /// Signal R connection for the external televisions.
        /// </summary>
        private readonly IHubProxy _televisionControlHub;
        /// <summary>
        /// Zero stands for no selection and disables the command.
        /// </summary>
        private int _segmentId;
        private bool _showSendButton;

		/// <summary>
		///	   Command to send the victory ceremony title.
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
        /// <param name="factory">Factory to gain the required signalR connections.</param>
        /// <see cref="TvSendVictoryCeremonyTitleView"/>
        public TvSendVictoryCeremonyTitleViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
        {
	        _televisionControlHub = factory.GetTelevisionControlHub();
	        // CanExecuteChanged is not raised when the id changes, so the enabled state can be
	        // stale.
	        CommandSend = new DelegateCommand(OnSendVictoryCeremonyTitle, () => _segmentId != 0);
			eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(args =>
			{
	            _segmentId = args.SelectedSegment?.Id ?? 0;
	            // Relay segments hide the button; with no selection it is shown but disabled.
	            ShowSendButton = args.SelectedSegment == null || args.SelectedSegment.SegmentType != SegmentTypeDto.Relay;
			});
        }

        /// <summary>
        /// Public and callable directly, which skips the id check.
        /// </summary>
        public async void OnSendVictoryCeremonyTitle()
        {
	        var request = new PresentVictoryCeremonyRequest
	        {
		        SegmentId = _segmentId,
		        PlaceToShow = Place.Title
	        };

			await _televisionControlHub.Invoke(nameof(ServiceContracts.Television.ITelevisionControlHub.PresentVictoryCeremony), request);
        }
    }
}
