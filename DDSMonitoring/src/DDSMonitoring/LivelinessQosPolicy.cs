/*
 * Holds a liveliness kind, a Duration_t lease and an int count of assertions per lease, with
 * cloning, value equality and hashing over all three. The copy constructor copies kind and the
 * count directly and rebuilds the lease through Duration_t's copy constructor. Formatting is
 * handed to LivelinessQosPolicySupport.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class LivelinessQosPolicy : IDataTransportType, System.ICloneable, System.IEquatable<LivelinessQosPolicy>
	{
		public LivelinessQosPolicyKind kind { get; set; }

		public Duration_t lease_duration { get; set; }

		public int assertions_per_lease_duration { get; set; }

		public LivelinessQosPolicy() {
			// The defaults are AUTOMATIC_LIVELINESS_QOS, a default Duration_t lease and 0
			// assertions.
			this.kind = LivelinessQosPolicyKind.AUTOMATIC_LIVELINESS_QOS;
			this.lease_duration = new Duration_t();
		}

		public LivelinessQosPolicy(LivelinessQosPolicyKind kind, Duration_t lease_duration, int assertions_per_lease_duration) {
			this.kind = kind;
			this.lease_duration = lease_duration;
			this.assertions_per_lease_duration = assertions_per_lease_duration;
		}

		public LivelinessQosPolicy(LivelinessQosPolicy other) {
			// A null source returns early, so kind stays at its enum's zero value and
			// lease_duration stays unset rather than taking the defaults above.
			if (other == null) {
				return;
			}
			this.kind = other.kind;
			this.lease_duration = new Duration_t(other.lease_duration);
			this.assertions_per_lease_duration = other.assertions_per_lease_duration;
		}

		public object Clone() {
			return new LivelinessQosPolicy(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            hashCode.Add(kind);
            hashCode.Add(lease_duration);
            hashCode.Add(assertions_per_lease_duration);
            return hashCode.ToHashCode();
		}

		public bool Equals(LivelinessQosPolicy other)
		{
			if (other == null) {
				return false;
			}
			
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			return 
				this.kind.Equals(other.kind) && 
				this.lease_duration.Equals(other.lease_duration) && 
				this.assertions_per_lease_duration.Equals(other.assertions_per_lease_duration) && true;
		}
		
		public override bool Equals(System.Object obj)
		{
			return this.Equals(obj as LivelinessQosPolicy);
		}

		public override string ToString()
		{
			return LivelinessQosPolicySupport.Instance.ToString(this);
		}
	}
}
