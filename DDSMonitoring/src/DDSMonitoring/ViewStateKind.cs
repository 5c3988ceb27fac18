/*
 * Wraps a single uint Value with cloning, value equality and hashing, all based only on Value.
 * Formatting goes to ViewStateKindSupport.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DDSMonitoring
{
	public class ViewStateKind : IDataTransportType, System.ICloneable, System.IEquatable<ViewStateKind>
	{
		public uint Value { get; set; }

		public ViewStateKind() { }

		public ViewStateKind(uint Value) {
			this.Value = Value;
		}

		public ViewStateKind(ViewStateKind other) {
			// A null source returns early, leaving Value at 0.
			if (other == null) {
				return;
			}
			this.Value = other.Value;
		}

		public object Clone() {
			return new ViewStateKind(this);
		}

		public override int GetHashCode()
		{
            var hashCode = new System.HashCode();
            hashCode.Add(Value);
            return hashCode.ToHashCode();
		}

		public bool Equals(ViewStateKind other)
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
			// Null or another type becomes null through the as cast, so the result is false.
			return this.Equals(obj as ViewStateKind);
		}

		public override string ToString()
		{
			return ViewStateKindSupport.Instance.ToString(this);
		}
	}
}
