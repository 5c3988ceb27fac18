/*
 * Wraps a single uint Value as a transport type, giving it cloning, value equality and hashing.
 * Two instances are equal exactly when their Value fields match, and formatting goes to
 * InstanceStateMaskSupport.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class InstanceStateMask : IDataTransportType, System.ICloneable, System.IEquatable<InstanceStateMask>
	{
		public uint Value { get; set; }

		public InstanceStateMask() { }

		public InstanceStateMask(uint Value) {
			this.Value = Value;
		}

		public InstanceStateMask(InstanceStateMask other) {
			// A null source returns early, so Value stays 0.
			if (other == null) {
				return;
			}
			this.Value = other.Value;
		}

		public object Clone() {
			return new InstanceStateMask(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            hashCode.Add(Value);
            return hashCode.ToHashCode();
		}

		public bool Equals(InstanceStateMask other)
		{
			if (other == null) {
				return false;
			}
			
			if (object.ReferenceEquals(this, other)) {
				return true;
			}
			return 
				this.Value.Equals(other.Value) && true;
		}
		
		public override bool Equals(System.Object obj)
		{
			// The as cast maps null or any other type to null, so the result is false.
			return this.Equals(obj as InstanceStateMask);
		}

		public override string ToString()
		{
			return InstanceStateMaskSupport.Instance.ToString(this);
		}
	}
}
