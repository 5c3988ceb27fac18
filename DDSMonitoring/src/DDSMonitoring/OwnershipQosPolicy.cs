/*
 * Wraps one ownership kind as a transport type with cloning, value equality and hashing on that
 * single member. The default constructor picks SHARED_OWNERSHIP_QOS.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class OwnershipQosPolicy : IDataTransportType, System.ICloneable, System.IEquatable<OwnershipQosPolicy>
	{
		public OwnershipQosPolicyKind kind { get; set; }

		public OwnershipQosPolicy() {
			this.kind = OwnershipQosPolicyKind.SHARED_OWNERSHIP_QOS;
		}

		public OwnershipQosPolicy(OwnershipQosPolicyKind kind) {
			this.kind = kind;
		}

		public OwnershipQosPolicy(OwnershipQosPolicy other) {
			// A null source returns early, so kind keeps its enum's zero value instead of
			// SHARED_OWNERSHIP_QOS.
			if (other == null) {
				return;
			}
			this.kind = other.kind;
		}

		public object Clone() {
			return new OwnershipQosPolicy(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            hashCode.Add(kind);
            return hashCode.ToHashCode();
		}

		public bool Equals(OwnershipQosPolicy other)
		{
			if (other == null) {
				return false;
			}
			
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			return 
				this.kind.Equals(other.kind) && true;
		}
		
		public override bool Equals(System.Object obj)
		{
			return this.Equals(obj as OwnershipQosPolicy);
		}

		public override string ToString()
		{
			return OwnershipQosPolicySupport.Instance.ToString(this);
		}
	}
}
