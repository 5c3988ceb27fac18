/*
 * Declares a Prism pub/sub event whose payload is a single bool.
 */
using Prism.Events;

namespace MelbeVex.Ui.Competition.ViewModels.StartList
{
    public class StartNumberEnteredEvent : PubSubEvent<bool>
    {
    }
}
