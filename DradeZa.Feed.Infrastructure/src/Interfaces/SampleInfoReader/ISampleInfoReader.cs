/*
 * Gives access to the TsfSampleInfo of a sample.
 */
using DradeZa.Feed.Infrastructure.Models;

namespace DradeZa.Feed.Infrastructure.Interfaces.SampleInfoReader;

public interface ISampleInfoReader
{
    TsfSampleInfo GetSampleInfo();
}
