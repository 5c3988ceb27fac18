/*
 * Wraps one Duration_t duration with cloning, value equality and hashing, all of which depend only
 * on that duration. Formatting is handed to LatencyBudgetQosPolicySupport.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class LatencyBudgetQosPolicy : IDataTransportType, System.ICloneable, System.IEquatable<LatencyBudgetQosPolicy>
	{
		public Duration_t duration { get; set; }

		public LatencyBudgetQosPolicy() {
			this.duration = new Duration_t();
		}

		/// <summary>
		/// The given Duration_t is assigned directly; the copy constructor below is the path that
		/// goes through Duration_t's copy constructor.
		/// </summary>
		public LatencyBudgetQosPolicy(Duration_t duration) {
			this.duration = duration;
		}

		public LatencyBudgetQosPolicy(LatencyBudgetQosPolicy other) {
			// A null source returns early, which leaves duration unset.
			if (other == null) {
				return;
			}
			this.duration = new Duration_t(other.duration);
		}

		public object Clone() {
			return new LatencyBudgetQosPolicy(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            hashCode.Add(duration);
            return hashCode.ToHashCode();
		}

		public bool Equals(LatencyBudgetQosPolicy other)
		{
			if (other == null) {
				return false;
			}
			
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			return 
				this.duration.Equals(other.duration) && true;
		}
		
		public override bool Equals(System.Object obj)
		{
			// Null or a different type becomes null through the as cast, so the result is false.
			return this.Equals(obj as LatencyBudgetQosPolicy);
		}

		public override string ToString()
		{
			return LatencyBudgetQosPolicySupport.Instance.ToString(this);
		}
	}
}
