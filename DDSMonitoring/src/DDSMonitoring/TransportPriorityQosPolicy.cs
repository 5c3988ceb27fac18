/*
 * Wraps one int priority value with cloning, value equality and hashing. The member is a plain
 * int, so a clone is fully independent of its source.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class TransportPriorityQosPolicy : IDataTransportType, System.ICloneable, System.IEquatable<TransportPriorityQosPolicy>
	{
		public int value { get; set; }

		/// <summary>
		/// value starts at 0.
		/// </summary>
		public TransportPriorityQosPolicy() { }

		public TransportPriorityQosPolicy(int value) {
			this.value = value;
		}

		public TransportPriorityQosPolicy(TransportPriorityQosPolicy other) {
			// A null source returns early, so value stays 0.
			if (other == null) {
				return;
			}
			this.value = other.value;
		}

		public object Clone() {
			return new TransportPriorityQosPolicy(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            hashCode.Add(value);
            return hashCode.ToHashCode();
		}

		public bool Equals(TransportPriorityQosPolicy other)
		{
			if (other == null) {
				return false;
			}
			
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			return 
				this.value.Equals(other.value) && true;
		}
		
		public override bool Equals(System.Object obj)
		{
			// The as cast maps null or another type to null, so the result is false.
			return this.Equals(obj as TransportPriorityQosPolicy);
		}

		public override string ToString()
		{
			return TransportPriorityQosPolicySupport.Instance.ToString(this);
		}
	}
}
