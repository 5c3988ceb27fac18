/*
 * Wraps a single uint Value as a transport type, giving it value equality, hashing and cloning.
 * Equals and GetHashCode depend only on Value, and formatting goes to InstanceStateKindSupport.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class InstanceStateKind : IDataTransportType, System.ICloneable, System.IEquatable<InstanceStateKind>
	{
		public uint Value { get; set; }

		public InstanceStateKind() { }

		public InstanceStateKind(uint Value) {
			this.Value = Value;
		}

		public InstanceStateKind(InstanceStateKind other) {
			// A null source returns early and leaves Value at 0.
			if (other == null) {
				return;
			}
			this.Value = other.Value;
		}

		public object Clone() {
			return new InstanceStateKind(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            hashCode.Add(Value);
            return hashCode.ToHashCode();
		}

		public bool Equals(InstanceStateKind other)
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
			// Null or another type turns into null through the as cast, so the result is false.
			return this.Equals(obj as InstanceStateKind);
		}

		public override string ToString()
		{
			return InstanceStateKindSupport.Instance.ToString(this);
		}
	}
}
