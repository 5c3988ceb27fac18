/*
 * Builds a new SampleComparer for any requested sample type and passes on the logging handler it
 * was given.
 */
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces.SampleComparer;
using DradeZa.Calvilia.Base.Logging.Interface;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.Services.Internal.SampleComparer
{
    /// <summary>
    /// Each call returns a fresh comparer that has not been initialized; any caching is left to the
    /// caller.
    /// </summary>
    internal class SampleComparerFactory : ISampleComparerFactory
    {
        private readonly ILoggingApplicationHandler _loggingApplicationHandler;

        public SampleComparerFactory(ILoggingApplicationHandler loggingApplicationHandler)
        {
            Ensure.That(loggingApplicationHandler, nameof(loggingApplicationHandler)).IsNotNull();
            _loggingApplicationHandler = loggingApplicationHandler;
        }

        /// <inheritdoc />
        public ISampleComparer<TSample> CreateComparer<TSample>() where TSample : class, IDataTransportType
            => new SampleComparer<TSample>(_loggingApplicationHandler);
    }
}
