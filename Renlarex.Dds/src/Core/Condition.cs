/*
 * Base for conditions whose trigger value is read from a native condition each subclass supplies,
 * with a managed Triggered event that only code inside the assembly can raise.
 */
using Renlarex.Dds.NativeInterface.Core;

namespace Renlarex.Dds.Core
{
    public abstract class Condition
    {
        internal abstract NativeCondition NativeCondition { get; }

        public delegate void TriggeredEventHandler(Condition condition);

        public bool TriggerValue => NativeCondition.TriggerValue;

        public event TriggeredEventHandler Triggered;

        /// <summary>
        /// Removes every subscribed handler at once, not only the caller's own.
        /// </summary>
        public void ResetEvents()
        {
            Triggered = null;
        }

        internal void TriggerEvent()
        {
            // With no subscribers the null-conditional invoke does nothing; otherwise each handler
            // receives this condition.
            Triggered?.Invoke(this);
        }
    }
}
