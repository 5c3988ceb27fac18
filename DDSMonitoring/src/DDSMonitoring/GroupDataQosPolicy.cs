/*
 * Holds up to 256 bytes of group data in a sequence, with copy, equality and formatting support.
 * Clone creates a new Sequence from the source's bytes. Equality is byte by byte, while the hash
 * uses only the length.
 */
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class GroupDataQosPolicy : IDataTransportType, System.ICloneable, System.IEquatable<GroupDataQosPolicy>
	{
		[Omg.Types.Bound(256)]
		public Omg.Types.ISequence<byte> value { get; }

		public GroupDataQosPolicy() {
			this.value = new Renlarex.Types.Sequence<byte>();
		}

		public GroupDataQosPolicy(Omg.Types.ISequence<byte> value) {
			// The caller's sequence reference is kept, so later changes to it show in this object.
			this.value = value;
		}

		public GroupDataQosPolicy(GroupDataQosPolicy other) {
			if (other == null) {
				return;
			}
			this.value = new Renlarex.Types.Sequence<byte>(other.value);
		}

		public object Clone() {
			return new GroupDataQosPolicy(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            // Only the length is hashed, so {1,2} and {2,1} collide but compare unequal, which
            // keeps equal objects hashing alike.
            hashCode.Add(value.Count());
            return hashCode.ToHashCode();
		}

		public bool Equals(GroupDataQosPolicy other)
		{
			if (other == null) {
				return false;
			}
			
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			return 
				this.value.SequenceEqual(other.value) && true;
		}
		
		public override bool Equals(System.Object obj)
		{
			return this.Equals(obj as GroupDataQosPolicy);
		}

		public override string ToString()
		{
			return GroupDataQosPolicySupport.Instance.ToString(this);
		}
	}
}
