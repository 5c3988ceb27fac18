/*
 * Sends an entry-list request to the ODF hub for the category currently selected in the
 * competition tree. Tree selection events store the category. The Entry command can run only while
 * a stored category exists.
 */
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using ServiceContracts;
using ServiceContracts.Events.Categories;
using ServiceContracts.Odf;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Odf.ViewModels
{
    public class OdfEntryListViewModel : BindableBase
    {
        private readonly IHubProxy _odfHub;
        private CategoryDto _selectedCategory;

        public OdfEntryListViewModel(IEventAggregator eventAggregator ,IServiceFactory factory )
        {
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(HandleTreeViewSelectionChangedEvent);
            // The predicate reads the field captured at call time, so enabling follows whatever
            // the last tree selection stored.
            Entry = new AutoCanExecuteCommand(SendResultMessage, () => _selectedCategory != null);

            _odfHub = factory.GetOdfHub();
        }

        public DelegateCommand Entry { get; }

        private void HandleTreeViewSelectionChangedEvent(SelectedCompetitionTreeItemChangedArgs args)
        {
            // Stores whatever category the event carries, including null, and the Entry predicate
            // then depends on that value.
            _selectedCategory = args.SelectedCategory;
        }

        private async void SendResultMessage()
        {
            // Only the category id is sent, and no response is read back.
            await _odfHub.Invoke("SendEntryList", new SendEntryListRequest
            {
                CategoryId = _selectedCategory.Id,
            });
        }
    }
}
