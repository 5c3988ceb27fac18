/*
 * Holds one transport sample of type TTransport together with an ISampleInfoReader; both are set
 * once in the constructor and exposed as get-only properties, with no null check on either
 * argument.
 */
using DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal.SampleInfoReader;

internal partial class SampleCache<TTransport> : ISampleCache<TTransport> where TTransport : IDataTransportType
{
    #region Constructor

    public SampleCache(TTransport sample, ISampleInfoReader sampleInfoReader)
    {
        Sample = sample;
        SampleInfoReader = sampleInfoReader;
    }

    #endregion

    #region Properties

    #region Extended

    public ISampleInfoReader SampleInfoReader { get; }

    public TTransport Sample { get; }

    #endregion

    #endregion
}
