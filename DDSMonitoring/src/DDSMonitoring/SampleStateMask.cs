/*
 * Wraps a single uint Value as a transport type, giving it cloning, equality and hashing on Value
 * alone. Formatting goes to SampleStateMaskSupport.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class SampleStateMask : IDataTransportType, System.ICloneable, System.IEquatable<SampleStateMask>
	{
		public uint Value { get; set; }

		public SampleStateMask() { }

		public SampleStateMask(uint Value) {
			this.Value = Value;
		}

		public SampleStateMask(SampleStateMask other) {
			// A null source returns early, so Value stays 0.
			if (other == null) {
				return;
			}
			this.Value = other.Value;
		}

		public object Clone() {
			return new SampleStateMask(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            hashCode.Add(Value);
            return hashCode.ToHashCode();
		}

		public bool Equals(SampleStateMask other)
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
			// The as cast maps null or another type to null, so the result is false.
			return this.Equals(obj as SampleStateMask);
		}

		public override string ToString()
		{
			return SampleStateMaskSupport.Instance.ToString(this);
		}
	}
}
