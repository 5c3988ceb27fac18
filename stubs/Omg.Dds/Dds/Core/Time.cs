// Stands in for the OMG DDS C# API (Omg.Dds.Core.Time): a point in time in seconds and
// nanoseconds since 1970-01-01 UTC, as sample infos carry it.
using System;

namespace Omg.Dds.Core
{
	public readonly struct Time : IEquatable<Time>
	{
		public Time(long seconds, uint nanoseconds)
		{
			Seconds = seconds;
			Nanoseconds = nanoseconds;
		}

		public long Seconds { get; }

		public uint Nanoseconds { get; }

		/// <summary>The native "invalid" time: seconds -1, nanoseconds all ones.</summary>
		public static Time Invalid { get; } = new Time(-1, uint.MaxValue);

		public bool IsValid => !Equals(Invalid);

		public bool Equals(Time other) => Seconds == other.Seconds && Nanoseconds == other.Nanoseconds;

		public override bool Equals(object obj) => obj is Time other && Equals(other);

		public override int GetHashCode() => HashCode.Combine(Seconds, Nanoseconds);

		public static bool operator ==(Time left, Time right) => left.Equals(right);

		public static bool operator !=(Time left, Time right) => !left.Equals(right);

		public override string ToString() => $"{Seconds}s {Nanoseconds}ns";
	}
}

namespace Omg.Dds.Core
{
	/// <summary>
	/// Entry point of a DDS implementation: gives its type factory and releases its resources.
	/// </summary>
	public abstract class ServiceEnvironment : IDisposable
	{
		public abstract Omg.Types.Dynamic.IDynamicTypeFactory TypeFactory { get; }

		public abstract void Dispose();
	}
}
