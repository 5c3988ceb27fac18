using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Television.Views.RunSegment;
using Prism.Events;
using ServiceContracts.ScoreBoard;
using ServiceContracts.Television;
using ServiceContracts.SignalR;
using DevExpress.Mvvm;

namespace MelbeVex.Ui.Television.ViewModels.RunSegment
{
    /// <summary>
    ///     ViewModel for the button to send the Top X athletes.
    /// </summary>
    /// <seealso cref="TvSendTopXView" />
    public class TvSendTopXViewModel : ViewModelBase
    {
        /// <summary>
        ///     Signal R connection for the external televisions.
        /// </summary>
        private readonly IHubProxy _televisionControlHub;
        /// <summary>
        /// Zero means no segment is selected; it also blocks the command.
        /// </summary>
        private int _segmentId;

		/// <summary>
		///	   Command to send the top x athletes.
		/// </summary>
        public ICommand SendCommand { get; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="eventAggregator">Magic prism thing.</param>
        /// <param name="factory">Factory to gain the required signalR connections.</param>
        /// <seealso cref="TvSendTopXView"/>
        public TvSendTopXViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
        {
            _televisionControlHub = factory.GetTelevisionControlHub();
            // Prism evaluates CanExecute only when asked; changing _segmentId here does not raise
            // CanExecuteChanged, so the button state can lag behind the selection.
            SendCommand = new DelegateCommand(OnSendTopX, () => _segmentId != 0);
            // A selection without a segment resets the id to 0.
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(args => _segmentId = args.SelectedSegment?.Id ?? 0);
        }

        /// <summary>
        /// Public so it can be called directly, which bypasses the CanExecute check and can send
        /// SegmentId 0.
        /// </summary>
        public async void OnSendTopX()
        {
	        var request = new PresentTopXRequest
	        {
		        SegmentId = _segmentId
	        };
            await _televisionControlHub.Invoke(nameof(ITelevisionControlHub.PresentTopXAthletes), request);
        }
    }
}
