// Stands in for the OMG DDS C# API (Omg.Dds.Core.Status.EventCount): a status counter, its
// running total and the change since the status was last read.
using System;

namespace Omg.Dds.Core.Status
{
	public readonly struct EventCount<T> : IEquatable<EventCount<T>> where T : struct, IEquatable<T>
	{
		public EventCount(T value, T change)
		{
			Value = value;
			Change = change;
		}

		public T Value { get; }

		public T Change { get; }

		public static implicit operator EventCount<T>((T value, T change) counts)
		{
			return new EventCount<T>(counts.value, counts.change);
		}

		public bool Equals(EventCount<T> other) => Value.Equals(other.Value) && Change.Equals(other.Change);

		public override bool Equals(object obj) => obj is EventCount<T> other && Equals(other);

		public override int GetHashCode() => HashCode.Combine(Value, Change);

		public override string ToString() => $"{Value} ({Change:+#;-#;0})";
	}
}
