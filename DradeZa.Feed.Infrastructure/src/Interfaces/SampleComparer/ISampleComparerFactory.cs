/*
 * Builds a typed sample comparer for a given reference transport type.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Infrastructure.Interfaces.SampleComparer;

internal interface ISampleComparerFactory
{
    ISampleComparer<TSample> CreateComparer<TSample>() where TSample : class, IDataTransportType;
}
