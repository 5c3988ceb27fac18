/*
 * Wraps one Duration_t minimum separation with cloning, value equality and hashing on that one
 * member. Clone goes through the copy constructor, which rebuilds the duration through
 * Duration_t's copy constructor. Formatting is handed to TimeBasedFilterQosPolicySupport.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class TimeBasedFilterQosPolicy : IDataTransportType, System.ICloneable, System.IEquatable<TimeBasedFilterQosPolicy>
	{
		public Duration_t minimum_separation { get; set; }

		public TimeBasedFilterQosPolicy() {
			this.minimum_separation = new Duration_t();
		}

		public TimeBasedFilterQosPolicy(Duration_t minimum_separation) {
			// The given Duration_t is assigned without going through its copy constructor.
			this.minimum_separation = minimum_separation;
		}

		public TimeBasedFilterQosPolicy(TimeBasedFilterQosPolicy other) {
			// A null source returns early, leaving minimum_separation unset.
			if (other == null) {
				return;
			}
			this.minimum_separation = new Duration_t(other.minimum_separation);
		}

		public object Clone() {
			return new TimeBasedFilterQosPolicy(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            hashCode.Add(minimum_separation);
            return hashCode.ToHashCode();
		}

		public bool Equals(TimeBasedFilterQosPolicy other)
		{
			if (other == null) {
				return false;
			}
			
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			return 
				this.minimum_separation.Equals(other.minimum_separation) && true;
		}
		
		public override bool Equals(System.Object obj)
		{
			// Null or a different type becomes null through the as cast, so the result is false.
			return this.Equals(obj as TimeBasedFilterQosPolicy);
		}

		public override string ToString()
		{
			return TimeBasedFilterQosPolicySupport.Instance.ToString(this);
		}
	}
}
