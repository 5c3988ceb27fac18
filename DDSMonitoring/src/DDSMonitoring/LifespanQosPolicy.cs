/*
 * Wraps one Duration_t duration as a transport type with cloning, value equality and hashing on
 * that single member. Formatting is handed to LifespanQosPolicySupport.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class LifespanQosPolicy : IDataTransportType, System.ICloneable, System.IEquatable<LifespanQosPolicy>
	{
		public Duration_t duration { get; set; }

		public LifespanQosPolicy() {
			this.duration = new Duration_t();
		}

		public LifespanQosPolicy(Duration_t duration) {
			this.duration = duration;
		}

		public LifespanQosPolicy(LifespanQosPolicy other) {
			// A null source returns early and leaves duration unset.
			if (other == null) {
				return;
			}
			// Passing the source duration to Duration_t's copy constructor gives the clone a
			// duration object of its own.
			this.duration = new Duration_t(other.duration);
		}

		public object Clone() {
			return new LifespanQosPolicy(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            hashCode.Add(duration);
            return hashCode.ToHashCode();
		}

		public bool Equals(LifespanQosPolicy other)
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
			// The as cast maps null or another type to null, so the result is false.
			return this.Equals(obj as LifespanQosPolicy);
		}

		public override string ToString()
		{
			return LifespanQosPolicySupport.Instance.ToString(this);
		}
	}
}
