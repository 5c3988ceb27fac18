/*
 * Holds a durability kind, a direct-communication flag and an int writer depth as a transport type
 * with value semantics. Every member is a value copied field by field, so Clone through the copy
 * constructor gives a fully independent object. Equality and hashing both cover all three members.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class DurabilityQosPolicy : IDataTransportType, System.ICloneable, System.IEquatable<DurabilityQosPolicy>
	{
		public DurabilityQosPolicyKind kind { get; set; }

		public bool direct_communication { get; set; }

		public int writer_depth { get; set; }

		public DurabilityQosPolicy() {
			// The default kind is VOLATILE_DURABILITY_QOS; direct_communication stays false and
			// writer_depth stays 0.
			this.kind = DurabilityQosPolicyKind.VOLATILE_DURABILITY_QOS;
		}

		public DurabilityQosPolicy(DurabilityQosPolicyKind kind, bool direct_communication, int writer_depth) {
			this.kind = kind;
			this.direct_communication = direct_communication;
			this.writer_depth = writer_depth;
		}

		public DurabilityQosPolicy(DurabilityQosPolicy other) {
			// A null source returns early, so the result matches the defaults except that kind
			// stays at its enum's zero value instead of being set to VOLATILE_DURABILITY_QOS.
			if (other == null) {
				return;
			}
			this.kind = other.kind;
			this.direct_communication = other.direct_communication;
			this.writer_depth = other.writer_depth;
		}

		public object Clone() {
			return new DurabilityQosPolicy(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            hashCode.Add(kind);
            hashCode.Add(direct_communication);
            hashCode.Add(writer_depth);
            return hashCode.ToHashCode();
		}

		public bool Equals(DurabilityQosPolicy other)
		{
			if (other == null) {
				return false;
			}
			
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			// The members are compared in order and the comparison stops at the first mismatch.
			return 
				this.kind.Equals(other.kind) && 
				this.direct_communication.Equals(other.direct_communication) && 
				this.writer_depth.Equals(other.writer_depth) && true;
		}
		
		public override bool Equals(System.Object obj)
		{
			return this.Equals(obj as DurabilityQosPolicy);
		}

		public override string ToString()
		{
			return DurabilityQosPolicySupport.Instance.ToString(this);
		}
	}
}
