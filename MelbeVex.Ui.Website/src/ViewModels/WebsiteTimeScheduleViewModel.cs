/*
 * Asks the website hub to create all website pages for the competition selected in the competition
 * tree. The Website command is enabled only after a TreeViewSelectionChangedEvent has supplied a
 * competition, and each later event replaces or clears it.
 */
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using ServiceContracts.Events;
using ServiceContracts.SignalR;
using ServiceContracts.Website;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;

namespace MelbeVex.Ui.Website.ViewModels
{
    public class WebsiteTimeScheduleViewModel : BindableBase
    {
        private readonly IHubProxy _websiteHub;
        private CompetitionDto _selectedCompetitionDto;

        public DelegateCommand Website { get; }

        public WebsiteTimeScheduleViewModel(IEventAggregator eventAggregator, IServiceFactory factory)
        {
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(HandleTreeViewSelectionChangedEvent);
            Website = new AutoCanExecuteCommand(SendWebsite, () => _selectedCompetitionDto != null);
            _websiteHub = factory.GetWebsiteHub();
        }

        private void HandleTreeViewSelectionChangedEvent(SelectedCompetitionTreeItemChangedArgs args)
        {
            _selectedCompetitionDto = args.SelectedCompetition;
        }

        private async void SendWebsite()
        {
            // One request carries only the competition id, unlike the start-list view, which sends
            // a separate request for each page.
            await _websiteHub.Invoke(nameof(WebsiteHubCommands.CreateAllWebsites),
                new CreateAllWebsitesRequest
                {
                    CompetitionEventId = _selectedCompetitionDto.Id
                });
        }
    }
}
