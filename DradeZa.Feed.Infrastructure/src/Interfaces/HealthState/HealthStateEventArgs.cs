/*
 * Event payload carrying the current health items and the changed peers; only this assembly can
 * set either.
 */
using System;
using System.Collections.Generic;

namespace DradeZa.Feed.Infrastructure.Interfaces.HealthState
{
    public class HealthStateEventArgs : EventArgs
    {
        public IEnumerable<IHealthState> CurrentItems { get; internal set; }
        public IEnumerable<IHealthState> ChangedPeers { get; internal set; }
    }
}
