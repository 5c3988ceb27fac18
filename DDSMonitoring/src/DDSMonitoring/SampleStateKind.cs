/*
 * Wraps a single uint Value with cloning, value equality and hashing, all of which depend only on
 * Value. Formatting goes to SampleStateKindSupport.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class SampleStateKind : IDataTransportType, System.ICloneable, System.IEquatable<SampleStateKind>
	{
		public uint Value { get; set; }

		public SampleStateKind() { }

		public SampleStateKind(uint Value) {
			this.Value = Value;
		}

		public SampleStateKind(SampleStateKind other) {
			// A null source returns early and leaves Value at 0.
			if (other == null) {
				return;
			}
			this.Value = other.Value;
		}

		public object Clone() {
			return new SampleStateKind(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            hashCode.Add(Value);
            return hashCode.ToHashCode();
		}

		public bool Equals(SampleStateKind other)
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
			// Null or any other type becomes null through the as cast, so the result is false.
			return this.Equals(obj as SampleStateKind);
		}

		public override string ToString()
		{
			return SampleStateKindSupport.Instance.ToString(this);
		}
	}
}
