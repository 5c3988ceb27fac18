using Prism.Interactivity.InteractionRequest;

namespace MelbeVex.Ui.RunSegment
{
    /// <summary>
    /// Asks the view to let the user adjust a clock; the dialog edits the clock's CurrentTime
    /// directly, which is what ClockWrapper sends after the request returns.
    /// </summary>
    public class ClockAdjustNotification : Notification
    {
        public ClockAdjustNotification(ClockWrapper clock)
        {
            Clock = clock;
            Content = clock;
        }

        public ClockWrapper Clock { get; }
    }
}
