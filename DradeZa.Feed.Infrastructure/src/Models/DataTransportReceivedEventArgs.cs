using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
using DradeZa.Feed.Infrastructure.Extensions;
using DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader;

namespace DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// A sample received on (or removed from) a topic, without its static type. The sample info
/// reader may be null where no transmission info exists.
/// </summary>
public class DataTransportReceivedEventArgs : EventArgs
{
    public DataTransportReceivedEventArgs(IDataTransportType dataSample, ISampleInfoReader sampleInfoReader, Type transportType, string topicName)
    {
        DataSample = dataSample;
        SampleInfoReader = sampleInfoReader;
        TransportType = transportType;
        TopicName = topicName;
    }

    public IDataTransportType DataSample { get; }

    public ISampleInfoReader SampleInfoReader { get; }

    public Type TransportType { get; }

    public string TopicName { get; }

    /// <summary>The sample itself, as DataSample.</summary>
    public IDataTransportType DataItem => DataSample;

    /// <summary>
    /// The identifier calculated from the sample's key properties; empty for keyless samples.
    /// </summary>
    public Guid Key => DataSample?.CalculateIdentifier() ?? Guid.Empty;
}
