/*
 * Team category entry view model with no behaviour of its own; it hands its services to
 * EntryTeamViewModel.
 */
using ServiceContracts.SignalR;
using Prism.Events;

namespace MelbeVex.Ui.Competition.ViewModels.Entry
{

    public class EntryTeamCategoryViewModel : EntryTeamViewModel
    {
        public EntryTeamCategoryViewModel(IServiceFactory factory, IEventAggregator eventAggregator) : base(factory, eventAggregator)
        {
        }
    }
}
