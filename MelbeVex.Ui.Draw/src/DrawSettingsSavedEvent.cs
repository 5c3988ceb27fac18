/*
 * Prism pub/sub event type with a bool payload; it adds nothing to the base event.
 */
using Prism.Events;

namespace MelbeVex.Ui.Draw
{
    public class DrawSettingsSavedEvent : PubSubEvent<bool>
    {
        #region Public Constructors
        public DrawSettingsSavedEvent()
        {
        }
        #endregion Public Constructors
    }
}
