using System;

namespace DradeZa.Feed.Services.Internal.SampleInfoReader;

internal partial class SampleCache<TTransport>
{
    /// <summary>
    /// A copy of the cached sample, so callers can change it without touching the cache; samples
    /// that can not be cloned are returned as they are.
    /// </summary>
    public TTransport GetSampleClone() =>
        Sample is ICloneable cloneable ? (TTransport)cloneable.Clone() : Sample;
}
