// Stands in for the OMG DDS C# API (Omg.Dds.Subscription): the sample, view and instance
// states of a sample, and DataState combining them as a filter.
// The flag values are those of the native masks, to which they are cast directly.
using System;

namespace Omg.Dds.Subscription
{
	[Flags]
	public enum SampleState : uint
	{
		Read = 0x1,
		NotRead = 0x2,
		Any = 0xFFFF,
	}

	[Flags]
	public enum ViewState : uint
	{
		New = 0x1,
		NotNew = 0x2,
		Any = 0xFFFF,
	}

	[Flags]
	public enum InstanceState : uint
	{
		Alive = 0x1,
		NotAliveDisposed = 0x2,
		NotAliveNoWriters = 0x4,
		NotAlive = NotAliveDisposed | NotAliveNoWriters,
		Any = 0xFFFF,
	}

	/// <summary>A set of accepted sample, view and instance states.</summary>
	public readonly struct DataState : IEquatable<DataState>
	{
		public DataState(SampleState sample, ViewState view, InstanceState instance)
		{
			Sample = sample;
			View = view;
			Instance = instance;
		}

		public SampleState Sample { get; }

		public ViewState View { get; }

		public InstanceState Instance { get; }

		public static DataState Any { get; } = new DataState(SampleState.Any, ViewState.Any, InstanceState.Any);

		/// <summary>Any view and instance state, the given sample state.</summary>
		public static DataState With(SampleState sample) => new DataState(sample, ViewState.Any, InstanceState.Any);

		public static DataState With(ViewState view) => new DataState(SampleState.Any, view, InstanceState.Any);

		public static DataState With(InstanceState instance) => new DataState(SampleState.Any, ViewState.Any, instance);

		public DataState And(SampleState sample) => new DataState(sample, View, Instance);

		public DataState And(ViewState view) => new DataState(Sample, view, Instance);

		public DataState And(InstanceState instance) => new DataState(Sample, View, instance);

		/// <summary>True when every state of <paramref name="other"/> is accepted by this filter.</summary>
		public bool Matches(DataState other) =>
			(other.Sample & Sample) == other.Sample
			&& (other.View & View) == other.View
			&& (other.Instance & Instance) == other.Instance;

		public static implicit operator DataState((SampleState sample, ViewState view, InstanceState instance) states)
		{
			return new DataState(states.sample, states.view, states.instance);
		}

		public bool Equals(DataState other) => Sample == other.Sample && View == other.View && Instance == other.Instance;

		public override bool Equals(object obj) => obj is DataState other && Equals(other);

		public override int GetHashCode() => HashCode.Combine(Sample, View, Instance);

		public override string ToString() => $"({Sample}, {View}, {Instance})";
	}
}

namespace Omg.Dds.Subscription
{
	/// <summary>How often an instance went from not alive to alive, by cause.</summary>
	public class GenerationCount
	{
		public int Disposed { get; set; }

		public int NoWriters { get; set; }

		public override string ToString() => $"(Disposed = {Disposed}, NoWriters = {NoWriters})";
	}

	/// <summary>Ranks of a sample within the samples returned by one read or take.</summary>
	public class Rank
	{
		public int SampleRank { get; set; }

		public int GenerationRank { get; set; }

		public int AbsoluteGenerationRank { get; set; }

		public override string ToString() => $"(Sample = {SampleRank}, Generation = {GenerationRank}, AbsoluteGeneration = {AbsoluteGenerationRank})";
	}
}
