/*
 * Sample wrappers sharing optional sample info. The generic form types the sample by transport,
 * and the non-generic form holds any IDataTransportType.
 */
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Infrastructure.Models;

public class TsfBaseSample
{
    public TsfSampleInfo? SampleInfo { get; set; }
}

public class TsfSample<T> : TsfBaseSample
    where T : IDataTransportType
{
    public T? Sample { get; set; }
}

public class TsfSample : TsfBaseSample
{
    public IDataTransportType? Sample { get; set; }
}
