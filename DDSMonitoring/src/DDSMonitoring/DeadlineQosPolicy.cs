/*
 * Wraps one Duration_t period with value equality and hashing. Clone goes through the copy
 * constructor, and text formatting is handed to DeadlineQosPolicySupport.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class DeadlineQosPolicy : IDataTransportType, System.ICloneable, System.IEquatable<DeadlineQosPolicy>
	{
		public Duration_t period { get; set; }

		public DeadlineQosPolicy() {
			this.period = new Duration_t();
		}

		public DeadlineQosPolicy(Duration_t period) {
			this.period = period;
		}

		public DeadlineQosPolicy(DeadlineQosPolicy other) {
			// A null source returns early and leaves period unset.
			if (other == null) {
				return;
			}
			// The source period is passed to Duration_t's copy constructor, so the clone keeps no
			// reference to the source's Duration_t.
			this.period = new Duration_t(other.period);
		}

		public object Clone() {
			return new DeadlineQosPolicy(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            hashCode.Add(period);
            return hashCode.ToHashCode();
		}

		public bool Equals(DeadlineQosPolicy other)
		{
			if (other == null) {
				return false;
			}
			
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			return 
				this.period.Equals(other.period) && true;
		}
		
		public override bool Equals(System.Object obj)
		{
			// Null or a different type becomes null through the as cast, so the result is false.
			return this.Equals(obj as DeadlineQosPolicy);
		}

		public override string ToString()
		{
			return DeadlineQosPolicySupport.Instance.ToString(this);
		}
	}
}
