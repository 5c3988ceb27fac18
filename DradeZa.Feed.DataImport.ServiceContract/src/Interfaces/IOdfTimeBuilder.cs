/*
 * Contract for a transient builder that converts TimeSpan values to odfTime strings and back.
 */
using System;
using DradeZa.Feed.DataImport.Infrastructure.Interfaces;

namespace DradeZa.Feed.DataImport.ServiceContract.Interfaces
{
    public interface IOdfTimeBuilder : ITransientBuilder
    {
        string BuildOdfTime(TimeSpan time);

        TimeSpan ParseOfTime(string odfTime);
    }
}
