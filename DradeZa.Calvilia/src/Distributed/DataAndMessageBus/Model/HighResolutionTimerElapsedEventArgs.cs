/*
 * Event data for a timer tick, holding the delay as a double that only this assembly can set.
 */
using System;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    public class HighResolutionTimerElapsedEventArgs : EventArgs
    {
        public double Delay { get; internal set; }
    }
}
