/*
 * Holds one bus network manager's failover state as a JSON record with short property names, and
 * gives it value equality over all nine properties. CopyFrom updates an existing instance in place
 * from another one, so any code holding that object by reference sees the new state without
 * swapping objects. The hash mixes all properties but one, which still keeps it consistent with
 * Equals.
 */
using System;
using Newtonsoft.Json;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal class ParticipantState : IEquatable<ParticipantState>
    {
        /// <summary>
        /// Serialized as "n". This is the only property CopyFrom leaves untouched, so an instance
        /// keeps its own name across updates.
        /// </summary>
        [JsonProperty(PropertyName = "n")]
        public string BusNetworkManagerName { get; set; }

        [JsonProperty(PropertyName = "r")]
        public string BusNetworkManagerRoleName { get; set; }

        [JsonProperty(PropertyName = "fs")]
        public int FailoverStratum { get; set; }

        [JsonProperty(PropertyName = "cs")]
        public ConnectionStatus ConnectionStatus { get; set; }

        [JsonProperty(PropertyName = "im")]
        public bool IsMaster { get; set; }

        [JsonProperty(PropertyName = "er")]
        public FailoverFailbackElevationReasonKind ElevationReason { get; set; }

        [JsonProperty(PropertyName = "ec")]
        public ulong ElevationCounter { get; set; }

        [JsonProperty(PropertyName = "fm")]
        public FailoverFailbackMode FailoverFailbackMode { get; set; }

        [JsonProperty(PropertyName = "hs")]
        public int HighestKnownStratum { get; set; }

        /// <summary>
        /// Assumes other is not null. Every property except BusNetworkManagerName is overwritten,
        /// so afterwards this.Equals(other) holds only if the two names already matched.
        /// </summary>
        internal void CopyFrom(ParticipantState other)
        {
            this.BusNetworkManagerRoleName = other.BusNetworkManagerRoleName;
            this.FailoverStratum = other.FailoverStratum;
            this.ConnectionStatus = other.ConnectionStatus;
            this.IsMaster = other.IsMaster;
            this.ElevationReason = other.ElevationReason;
            this.ElevationCounter = other.ElevationCounter;
            this.FailoverFailbackMode = other.FailoverFailbackMode;
            this.HighestKnownStratum = other.HighestKnownStratum;
        }

        public bool Equals(ParticipantState other)
        {
            if (other is null)
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // string.Equals compares the names ordinally and treats two null names as equal.
            return string.Equals(this.BusNetworkManagerName, other.BusNetworkManagerName) &&
                   string.Equals(this.BusNetworkManagerRoleName, other.BusNetworkManagerRoleName) &&
                   this.FailoverStratum == other.FailoverStratum &&
                   this.ConnectionStatus == other.ConnectionStatus &&
                   this.IsMaster == other.IsMaster &&
                   this.ElevationReason == other.ElevationReason &&
                   this.ElevationCounter == other.ElevationCounter &&
                   this.FailoverFailbackMode == other.FailoverFailbackMode &&
                   this.HighestKnownStratum == other.HighestKnownStratum;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // The exact-type check means an instance of a derived type never equals a plain
            // ParticipantState, even with identical property values.
            return this.GetType() == obj.GetType() && this.Equals((ParticipantState)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the repeated multiply-by-397-then-XOR wrap on overflow instead of
            // throwing. FailoverFailbackMode is left out, which is allowed because equal objects
            // still get equal hashes.
            unchecked
            {
                // Both name properties must be non-null here, because GetHashCode is called on
                // them directly.
                var hashCode = this.BusNetworkManagerName.GetHashCode();
                hashCode = (hashCode * 397) ^ this.BusNetworkManagerRoleName.GetHashCode();
                hashCode = (hashCode * 397) ^ this.FailoverStratum;
                hashCode = (hashCode * 397) ^ (int)this.ConnectionStatus;
                hashCode = (hashCode * 397) ^ this.IsMaster.GetHashCode();
                hashCode = (hashCode * 397) ^ (int)this.ElevationReason;
                // The cast keeps only the low 32 bits of the counter, so 4294967297 (2^32 + 1)
                // hashes the same as 1.
                hashCode = (hashCode * 397) ^ (int)this.ElevationCounter;
                hashCode = (hashCode * 397) ^ (int)this.HighestKnownStratum;
                return hashCode;
            }
        }
    }
}
