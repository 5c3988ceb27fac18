/*
 * Internal contract pairing a sample info reader with access to one sample, which may be null.
 */
using System.Collections.Concurrent;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader
{
    internal interface ISampleCache
    {
        ISampleInfoReader SampleInfoReader { get; }

        IDataTransportType? GetSample();
    }
}
