/*
 * Offers three commands that ask the timing scoring feed hub to send topics for the competition
 * selected in the tree view: all topics, common codes topics and medal presenter topics. The
 * selected competition comes from tree view selection events. Each command builds the same request
 * type holding the competition id and names a different hub method.
 */
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using ServiceContracts.Events;
using ServiceContracts.SignalR;
using ServiceContracts.TimingScoringFeed;

namespace MelbeVex.Ui.TimingScoringFeed.ViewModels
{
    public class TsfScheduleViewModel : BindableBase
    {
        private readonly IHubProxy _timingScoringFeedHub;

        private CompetitionDto _selectedCompetitionDto;

        public DelegateCommand CommandCommonCodesTopics { get; set; }
        public DelegateCommand CommandMedalPresenterTopics { get; set; }
        public DelegateCommand CommandSendAllTopics { get; set; }
        public IPermissionProvider PermissionProvider { get; set; }

        public TsfScheduleViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
        {
            // All three commands share one can-execute test, so none can run before a selection
            // event supplies a competition.
            CommandSendAllTopics = new AutoCanExecuteCommand(OnSendAllTopics, () => _selectedCompetitionDto != null);
            CommandCommonCodesTopics =
                new AutoCanExecuteCommand(OnSendCommonCodeTopics, () => _selectedCompetitionDto != null);
            CommandMedalPresenterTopics =
                new AutoCanExecuteCommand(OnSendMedalPresenterTopics, () => _selectedCompetitionDto != null);

            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>()
                .Subscribe(HandleTreeViewSelectionChangedEvent);

            _timingScoringFeedHub = factory.GetTimingScoringFeedHub();
        }

        private void HandleTreeViewSelectionChangedEvent(SelectedCompetitionTreeItemChangedArgs args)
        {
            // Replaced on every selection event, including with null when the event carries no
            // competition, which blocks all three commands again.
            _selectedCompetitionDto = args.SelectedCompetition;
        }

        private async void OnSendAllTopics()
        {
            var request = new SendAllCompetitionTopicsRequest
            {
                CompetitionId = _selectedCompetitionDto.Id
            };

            // The awaited Response is discarded, so the outcome of the send is not shown to the
            // user.
            await _timingScoringFeedHub.Invoke<ServiceContracts.Response>(@"SendAllCompetitionTopics", request);
        }

        private async void OnSendCommonCodeTopics()
        {
            // Common codes reuse the all-topics request type, and only the hub method name passed
            // to Invoke differs.
            var request = new SendAllCompetitionTopicsRequest
            {
                CompetitionId = _selectedCompetitionDto.Id
            };

            await _timingScoringFeedHub.Invoke<ServiceContracts.Response>(@"SendCommonCodesTopics", request);
        }

        private async void OnSendMedalPresenterTopics()
        {
            var request = new SendAllCompetitionTopicsRequest
            {
                CompetitionId = _selectedCompetitionDto.Id
            };

            await _timingScoringFeedHub.Invoke<ServiceContracts.Response>(@"SendMedalPresenterTopics", request);
        }
    }
}
