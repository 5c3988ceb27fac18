using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	/// <summary>
	/// Wraps one int strength value with cloning, value equality and hashing. Every member is a
	/// plain int, so Clone through the copy constructor gives an independent object.
	/// </summary>
	public class OwnershipStrengthQosPolicy : IDataTransportType, System.ICloneable, System.IEquatable<OwnershipStrengthQosPolicy>
	{
		public int value { get; set; }

		/// <summary>
		/// value starts at 0.
		/// </summary>
		public OwnershipStrengthQosPolicy() { }

		public OwnershipStrengthQosPolicy(int value) {
			this.value = value;
		}

		public OwnershipStrengthQosPolicy(OwnershipStrengthQosPolicy other) {
			// A null source returns early, so value stays 0.
			if (other == null) {
				return;
			}
			this.value = other.value;
		}

		public object Clone() {
			return new OwnershipStrengthQosPolicy(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            hashCode.Add(value);
            return hashCode.ToHashCode();
		}

		public bool Equals(OwnershipStrengthQosPolicy other)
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
			return this.Equals(obj as OwnershipStrengthQosPolicy);
		}

		public override string ToString()
		{
			return OwnershipStrengthQosPolicySupport.Instance.ToString(this);
		}
	}
}
