/*
 * Holds up to 256 bytes of user data in a sequence, with copy, equality and formatting support.
 * Clone creates a new Sequence from the source's bytes. Equality compares byte by byte in order,
 * while the hash uses only the length.
 */
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class UserDataQosPolicy : IDataTransportType, System.ICloneable, System.IEquatable<UserDataQosPolicy>
	{
		[Omg.Types.Bound(256)]
		public Omg.Types.ISequence<byte> value { get; }

		public UserDataQosPolicy() {
			this.value = new Renlarex.Types.Sequence<byte>();
		}

		public UserDataQosPolicy(Omg.Types.ISequence<byte> value) {
			// The caller's sequence reference is kept, so later edits to it show in this object.
			this.value = value;
		}

		public UserDataQosPolicy(UserDataQosPolicy other) {
			if (other == null) {
				return;
			}
			this.value = new Renlarex.Types.Sequence<byte>(other.value);
		}

		public object Clone() {
			return new UserDataQosPolicy(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            // Only the length is hashed: {1,2} and {2,1} share a hash but compare unequal, which
            // still keeps equal objects hashing alike.
            hashCode.Add(value.Count());
            return hashCode.ToHashCode();
		}

		public bool Equals(UserDataQosPolicy other)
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
			return this.Equals(obj as UserDataQosPolicy);
		}

		public override string ToString()
		{
			return UserDataQosPolicySupport.Instance.ToString(this);
		}
	}
}
