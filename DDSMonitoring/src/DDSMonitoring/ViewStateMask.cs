/*
 * Wraps a single uint Value as a transport type with cloning, equality and hashing on Value alone.
 * Formatting goes to ViewStateMaskSupport.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class ViewStateMask : IDataTransportType, System.ICloneable, System.IEquatable<ViewStateMask>
	{
		public uint Value { get; set; }

		public ViewStateMask() { }

		public ViewStateMask(uint Value) {
			this.Value = Value;
		}

		public ViewStateMask(ViewStateMask other) {
			// A null source returns early, so Value stays 0.
			if (other == null) {
				return;
			}
			this.Value = other.Value;
		}

		public object Clone() {
			return new ViewStateMask(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            hashCode.Add(Value);
            return hashCode.ToHashCode();
		}

		public bool Equals(ViewStateMask other)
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
			return this.Equals(obj as ViewStateMask);
		}

		public override string ToString()
		{
			return ViewStateMaskSupport.Instance.ToString(this);
		}
	}
}
