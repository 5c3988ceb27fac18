/*
 * Holds a bus network manager's authorization properties, partitions and connection status as a
 * JSON record with one-letter names, and gives it value equality over all three. Partitions
 * compare in list order. Authorization properties are sorted by key first, so two dictionaries
 * with the same pairs are equal whatever their enumeration order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
    internal class SerializedBusNetworkManagerMetadata : IEquatable<SerializedBusNetworkManagerMetadata>
    {
        [JsonProperty(PropertyName = "a")]
        public Dictionary<string, string> AuthorizationProperties { get; set; }

        [JsonProperty(PropertyName = "p")]
		public List<string> Partitions { get; set; }

		[JsonProperty(PropertyName = "c")]
		public ConnectionStatus ConnectionStatus { get; set; }

		public bool Equals(SerializedBusNetworkManagerMetadata other)
		{
			if (other is null)
				return false;

			if (ReferenceEquals(this, other))
				return true;

			// Keys are ordered with StringComparer.Ordinal, and each key-value pair is then
			// compared with default equality.
			return Equals(this.ConnectionStatus, other.ConnectionStatus) && SequenceEquals(this.Partitions, other.Partitions) &&
                SequenceEquals(this.AuthorizationProperties?.OrderBy(p => p.Key, StringComparer.Ordinal), other.AuthorizationProperties?.OrderBy(p => p.Key, StringComparer.Ordinal));
		}

		public override bool Equals(object obj)
		{
		    if (obj is null)
		        return false;

		    if (ReferenceEquals(this, obj))
		        return true;

			return this.GetType() == obj.GetType() && this.Equals((SerializedBusNetworkManagerMetadata) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Only the two counts and the status enter the hash, which agrees with Equals.
				// Lists of the same length but different contents still collide.
				var hashCode = this.AuthorizationProperties != null ? this.AuthorizationProperties.Count : 0;
				hashCode = (hashCode * 397) ^ (this.Partitions != null ? this.Partitions.Count : 0);
				hashCode = (hashCode * 397) ^ (int) this.ConnectionStatus;
				return hashCode;
			}
		}

		private static bool SequenceEquals<TItem>(IEnumerable<TItem> first, IEnumerable<TItem> second)
		{
			// A null collection equals only another null, so null and an empty collection are not
			// equal.
			if (first == null || second == null)
				return first == null && second == null;

			return first.SequenceEqual(second);
		}
	}
}
