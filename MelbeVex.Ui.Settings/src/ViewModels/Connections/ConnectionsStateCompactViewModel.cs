/*
 * Subtype of ConnectionsStateViewModel that adds no members and passes both dependencies straight
 * to the base constructor, so it behaves identically.
 */
using MelbeVex.Ui.Infrastructure.Interfaces;
using Prism.Events;

namespace MelbeVex.Ui.Settings.ViewModels.Connections
{
    public class ConnectionsStateCompactViewModel : ConnectionsStateViewModel
    {
        public ConnectionsStateCompactViewModel(ILiveHandler liveHandler, IEventAggregator eventAggregator) :
            base(liveHandler, eventAggregator)
        {
        }
    }
}
