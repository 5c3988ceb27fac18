/*
 * Holds up to 256 bytes of topic data in a sequence, with copy, equality and formatting support.
 * Clone creates a new Sequence from the source's bytes. Equality is byte by byte in order, while
 * the hash uses only the length.
 */
using System.Linq;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class TopicDataQosPolicy : IDataTransportType, System.ICloneable, System.IEquatable<TopicDataQosPolicy>
	{
		[Omg.Types.Bound(256)]
		public Omg.Types.ISequence<byte> value { get; }

		public TopicDataQosPolicy() {
			this.value = new Renlarex.Types.Sequence<byte>();
		}

		public TopicDataQosPolicy(Omg.Types.ISequence<byte> value) {
			// The caller's sequence reference is kept, so changes made through it show here.
			this.value = value;
		}

		public TopicDataQosPolicy(TopicDataQosPolicy other) {
			if (other == null) {
				return;
			}
			this.value = new Renlarex.Types.Sequence<byte>(other.value);
		}

		public object Clone() {
			return new TopicDataQosPolicy(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            // Hashing the length keeps equal objects on equal hashes; {1,2} and {2,1} share a hash
            // but are unequal.
            hashCode.Add(value.Count());
            return hashCode.ToHashCode();
		}

		public bool Equals(TopicDataQosPolicy other)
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
			return this.Equals(obj as TopicDataQosPolicy);
		}

		public override string ToString()
		{
			return TopicDataQosPolicySupport.Instance.ToString(this);
		}
	}
}
