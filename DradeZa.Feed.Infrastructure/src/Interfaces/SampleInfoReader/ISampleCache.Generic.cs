/*
 * Holds a sample with its info reader and can hand out a clone of the sample.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader;

internal interface ISampleCache<T>
{
    ISampleInfoReader SampleInfoReader { get; }

    T Sample { get; }

    T GetSampleClone();
}
