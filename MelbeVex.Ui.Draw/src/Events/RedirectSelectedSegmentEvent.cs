/*
 * Prism pub-sub event that carries a SelectedCompetitionTreeItemChangedArgs payload to its
 * subscribers.
 */
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;

namespace MelbeVex.Ui.Draw.Events
{
    public class RedirectSelectedSegmentEvent : PubSubEvent<SelectedCompetitionTreeItemChangedArgs>
    {

    }
}
