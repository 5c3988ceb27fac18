/*
 * Holds the metadata exchanged for a bus network manager: authorization key/value pairs, a list of
 * partition names and a connection status, serialized to JSON under one-letter property names. The
 * copy constructor duplicates both collections. Equality compares contents rather than references,
 * and the hash code is built only from the collection sizes and the status, so it stays consistent
 * with that equality.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json;

    internal class SerializedBusNetworkManagerMetadata : IEquatable<SerializedBusNetworkManagerMetadata>
    {
        public SerializedBusNetworkManagerMetadata()
        {
            // Both collections start empty rather than null, so two freshly created instances
            // compare equal.
            this.Partitions = new List<string>();
            this.AuthorizationProperties = new Dictionary<string, string>();
        }

        public SerializedBusNetworkManagerMetadata(SerializedBusNetworkManagerMetadata other)
        {
            // Builds a new dictionary and a new list, so later changes to one instance's
            // collections don't show up in the other, while the strings themselves are shared.
            // Requires other and both of its collections to be non-null, since ToDictionary and
            // ToList throw on a null source.
            this.AuthorizationProperties = other.AuthorizationProperties.ToDictionary(onePair => onePair.Key, onePair => onePair.Value);
            this.ConnectionStatus = other.ConnectionStatus;
            this.Partitions = other.Partitions.ToList();
        }

        /// <summary>
        /// The short names "a", "p" and "c" are the JSON keys that get written, so renaming them
        /// stops data written under the old keys from being read back.
        /// </summary>
        [JsonProperty(PropertyName = "a")]
        public Dictionary<string, string> AuthorizationProperties { get; set; }

        [JsonProperty(PropertyName = "p")]
        public List<string> Partitions { get; set; }

        [JsonProperty(PropertyName = "c")]
        public ConnectionStatus ConnectionStatus { get; set; }

        public bool Equals(SerializedBusNetworkManagerMetadata other)
        {
            if (other == null)
            {
                return false;
            }

            if (Object.ReferenceEquals(this, other))
            {
                return true;
            }

            // Dictionaries match when both are null, or when they have the same count and none of
            // this one's pairs is missing from the other. Because keys are unique, that means
            // identical content in any order: {x:1,y:2} equals {y:2,x:1} but not {x:1,y:3}.
            // Partitions must match element by element and in order, so [a,b] differs from [b,a].
            return (this.AuthorizationProperties == other.AuthorizationProperties ||
                    (this.AuthorizationProperties != null && other.AuthorizationProperties != null &&
                     this.AuthorizationProperties.Count == other.AuthorizationProperties.Count &&
                     !this.AuthorizationProperties.Except(other.AuthorizationProperties).Any())) &&
                (this.Partitions == other.Partitions ||
                    (this.Partitions != null && other.Partitions != null &&
                     this.Partitions.SequenceEqual(other.Partitions))) &&
                this.ConnectionStatus == other.ConnectionStatus;
        }

        public override bool Equals(object obj)
        {
            var one = obj as SerializedBusNetworkManagerMetadata;
            return one != null && this.Equals(one);
        }

        public override int GetHashCode()
        {
            // Only the counts and the status feed the hash, so any two instances that Equals
            // accepts get the same hash, at the cost of collisions between different contents of
            // equal size. Changing a collection's size changes the hash.
            var hashCode = new System.HashCode();
            // Note: Allows 'null' values to be passed and handles assigning a hashcode of 0 for null values.
            hashCode.Add(this.AuthorizationProperties?.Count ?? 0);
            hashCode.Add(this.Partitions?.Count ?? 0);
            hashCode.Add(this.ConnectionStatus);
            return hashCode.ToHashCode();
        }
    }
}
