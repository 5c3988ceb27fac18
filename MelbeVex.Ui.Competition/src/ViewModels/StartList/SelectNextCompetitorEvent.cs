/*
 * Pub-sub event carrying the start-list competitor the grid should focus next.
 */
using Prism.Events;

namespace MelbeVex.Ui.Competition.ViewModels.StartList
{
    public class SelectNextCompetitorEvent : PubSubEvent<StartListCompetitorViewModel>
    {
    }
}
