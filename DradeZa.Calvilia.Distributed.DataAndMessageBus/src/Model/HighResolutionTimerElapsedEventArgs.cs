/*
 * Carries a timer-elapsed event's delay value, fixed at construction by code within this assembly.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    using System;

    public class HighResolutionTimerElapsedEventArgs : EventArgs
    {
        public double Delay { get; }

        internal HighResolutionTimerElapsedEventArgs(double delay)
        {
            Delay = delay;
        }
    }
}
