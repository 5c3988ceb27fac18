/*
 * Sample comparison contracts. An internal comparer reports whether two samples have changed, a
 * typed variant does so for one sample class, and a public extended service checks two typed
 * samples for equal data. Each has a parameterless Initialize.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Infrastructure.Interfaces.SampleComparer;

internal interface ISampleComparer : IInitializable
{
    void Initialize();

    bool HasChanged(IDataTransportType sample1, IDataTransportType sample2);
}

public interface ISampleComparerExtendedService : IExtendedService, IInitializable
{
    void Initialize();
    bool SampleDataEquals<T>(T sample1, T sample2) where T : class, IDataTransportType;
}

internal interface ISampleComparer<in TSample> : ISampleComparer where TSample : class, IDataTransportType
{
    bool HasChanged(TSample sample1, TSample sample2);
}
