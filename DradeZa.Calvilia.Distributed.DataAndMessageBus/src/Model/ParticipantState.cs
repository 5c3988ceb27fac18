/*
 * Describes one participant's failover and failback standing: its manager and role names, stratum
 * values, connection status, master flag, elevation reason and counter, and mode. Every property
 * is serialized under a one- or two-letter JSON name, so renaming a JsonProperty name changes both
 * the JSON produced and the names expected when reading it. Equality, hashing and copying all
 * cover the same nine properties, so a new property has to be added to CopyFrom, Equals and
 * GetHashCode together.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    using System;
    using Newtonsoft.Json;

    internal class ParticipantState : IEquatable<ParticipantState>
    {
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
        public UInt64 ElevationCounter { get; set; }

        [JsonProperty(PropertyName = "fm")]
        public FailoverFailbackMode FailoverFailbackMode { get; set; }
        
        [JsonProperty(PropertyName = "hs")]
        public int HighestKnownStratum { get; set; }

        /// <summary>
        /// Starts with empty names, -1 for both strata and Undefined for every enum, so an unset
        /// state can be told apart from one at stratum 0.
        /// </summary>
        internal ParticipantState()
        {
            BusNetworkManagerName = string.Empty;
            BusNetworkManagerRoleName = string.Empty;
            FailoverStratum = -1;
            ConnectionStatus = ConnectionStatus.Undefined;
            IsMaster = false;
            ElevationReason = FailoverFailbackElevationReasonKind.Undefined;
            ElevationCounter = 0;
            FailoverFailbackMode = FailoverFailbackMode.Undefined;
            HighestKnownStratum = -1;
        }

        /// <summary>
        /// Copies every property from other; a null argument throws a NullReferenceException inside
        /// CopyFrom.
        /// </summary>
        internal ParticipantState(ParticipantState other)
        {
            CopyFrom(other);
        }

        /// <summary>
        /// Overwrites all nine properties in place, so an existing instance can take on another's
        /// values without a new allocation.
        /// </summary>
        internal void CopyFrom(ParticipantState other)
        {
            BusNetworkManagerName = other.BusNetworkManagerName;
            BusNetworkManagerRoleName = other.BusNetworkManagerRoleName;
            ConnectionStatus = other.ConnectionStatus;
            FailoverStratum = other.FailoverStratum;
            ElevationCounter = other.ElevationCounter;
            IsMaster = other.IsMaster;
            ElevationReason = other.ElevationReason;
            FailoverFailbackMode = other.FailoverFailbackMode;
            HighestKnownStratum = other.HighestKnownStratum;
        }

        /// <summary>
        /// Compares the value properties first and the two strings last. The string comparisons use
        /// the string inequality operator, which is ordinal and case-sensitive.
        /// </summary>
        public bool Equals(ParticipantState other)
        {
            // ParticipantState defines no == operator, so this is a reference check against null.
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (FailoverFailbackMode != other.FailoverFailbackMode)
            {
                return false;
            }

            if (FailoverStratum != other.FailoverStratum)
            {
                return false;
            }

            if (ConnectionStatus != other.ConnectionStatus)
            {
                return false;
            }

            if (IsMaster != other.IsMaster)
            {
                return false;
            }

            if (ElevationReason != other.ElevationReason)
            {
                return false;
            }

            if (ElevationCounter != other.ElevationCounter)
            {
                return false;
            }

            if (HighestKnownStratum != other.HighestKnownStratum)
            {
                return false;
            }

            if (BusNetworkManagerName != other.BusNetworkManagerName)
            {
                return false;
            }

            if (BusNetworkManagerRoleName != other.BusNetworkManagerRoleName)
            {
                return false;
            }

            return true;
        }

        public override bool Equals(object obj)
        {
            // Returns false for null or for an object of another type, and otherwise defers to the
            // typed overload.
            var other = obj as ParticipantState;

            return other != null && Equals(other);
        }

        /// <summary>
        /// Hashes the same nine properties that Equals compares, so equal states hash alike.
        /// Because all of them are settable, a state changed while held as a dictionary key or in a
        /// hash set will no longer be found there.
        /// </summary>
        public override int GetHashCode()
        {
            var hc = new HashCode();

            hc.Add(HighestKnownStratum);
            hc.Add(FailoverStratum);
            hc.Add(ElevationCounter);
            hc.Add(ConnectionStatus);
            hc.Add(ElevationReason);
            hc.Add(FailoverFailbackMode);
            hc.Add(IsMaster);
            hc.Add(BusNetworkManagerName);
            hc.Add(BusNetworkManagerRoleName);

            return hc.ToHashCode();
        }
    }
}
