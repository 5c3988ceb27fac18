/*
 * Event payload naming a peer by id and name; neither value is checked, and both stay settable.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Interfaces.HealthState
{
    public class PeerHeartbeatEventArgs: EventArgs
    {
        public PeerHeartbeatEventArgs(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; set; }
        public string Name { get; set; }
    }
}
