// Stands in for the OMG DDS C# API (Omg.Dds.Core.Duration): a span of time in seconds and
// nanoseconds, as QoS policies and wait calls take it.
using System;

namespace Omg.Dds.Core
{
	public readonly struct Duration : IEquatable<Duration>
	{
		private const uint NanosecondsPerSecond = 1000000000u;

		public Duration(int seconds, uint nanoseconds)
		{
			Seconds = seconds;
			Nanoseconds = nanoseconds;
		}

		public int Seconds { get; }

		public uint Nanoseconds { get; }

		/// <summary>The native "infinite" value: both fields at their largest signed value.</summary>
		public static Duration Infinite { get; } = new Duration(int.MaxValue, int.MaxValue);

		public static Duration Zero { get; } = new Duration(0, 0);

		public bool IsInfinite => Equals(Infinite);

		public double TotalSeconds => IsInfinite ? double.PositiveInfinity : Seconds + Nanoseconds / (double)NanosecondsPerSecond;

		public static Duration FromSeconds(double seconds)
		{
			int whole = (int)Math.Floor(seconds);
			return new Duration(whole, (uint)Math.Round((seconds - whole) * NanosecondsPerSecond));
		}

		public static Duration FromMilliseconds(ulong milliseconds)
		{
			return new Duration((int)(milliseconds / 1000), (uint)(milliseconds % 1000) * 1000000u);
		}

		public static Duration FromTimeSpan(TimeSpan span)
		{
			long ticks = span.Ticks;
			return new Duration((int)(ticks / TimeSpan.TicksPerSecond), (uint)(ticks % TimeSpan.TicksPerSecond) * 100u);
		}

		public bool Equals(Duration other) => Seconds == other.Seconds && Nanoseconds == other.Nanoseconds;

		public override bool Equals(object obj) => obj is Duration other && Equals(other);

		public override int GetHashCode() => HashCode.Combine(Seconds, Nanoseconds);

		public static bool operator ==(Duration left, Duration right) => left.Equals(right);

		public static bool operator !=(Duration left, Duration right) => !left.Equals(right);

		public override string ToString() => IsInfinite ? "Infinite" : $"{Seconds}s {Nanoseconds}ns";
	}
}
