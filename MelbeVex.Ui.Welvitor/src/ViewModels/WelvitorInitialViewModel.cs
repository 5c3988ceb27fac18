/*
 * Sends a start message to the broadcast service for the segment currently selected in the
 * competition tree. The selection arrives through TreeViewSelectionChangedEvent and is cached. The
 * command is enabled only once a segment has been cached.
 */
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Commands;
using Prism.Events;
using ServiceContracts.Welvitor;
using ServiceContracts.SignalR;
using ServiceContracts.Settings;

namespace MelbeVex.Ui.Welvitor.ViewModels
{
    public class WelvitorInitialViewModel : ExtendedBaseViewModel
    {
        private readonly IHubProxy _welvitorHubProxy;
        private ServiceContracts.Events.Segments.SegmentDto _selectedSegmentDto;

        public DelegateCommand WelvitorInitialCommand { get; }

        #region Constructors

        public WelvitorInitialViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            // Subscribed in the constructor and never removed here, so the cached segment follows
            // every tree selection change.
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnChangedSegment);
            WelvitorInitialCommand = new AutoCanExecuteCommand(SendSelectedSegmentMessage, () => _selectedSegmentDto != null);
            _welvitorHubProxy = serviceFactory.GetOlympicBroadcastServiceHub();
        }
        #endregion Constructors

        private void OnChangedSegment(SelectedCompetitionTreeItemChangedArgs args) => _selectedSegmentDto = args.SelectedSegment;

        private async void SendSelectedSegmentMessage()
        {
            var request = new WelvitorInitialRequest
            {
                CurrentSegmentIdentifier = new Identifier
                {
                    Id = _selectedSegmentDto.Id
                }
            };
            // Only the segment id is sent; the response is awaited but not used.
            await _welvitorHubProxy.Invoke<WelvitorInitialResponse>("StartInitialWelvitorMessage", request);
        }
    }
}
