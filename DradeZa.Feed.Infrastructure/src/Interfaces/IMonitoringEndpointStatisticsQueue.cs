/*
 * Internal queue of payload values bound to a statistic time frame given at Initialize; values are
 * enqueued, read back as of a time, or cleared.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;
using System.Collections.Generic;

internal interface IMonitoringEndpointStatisticsQueue<TPayload> : IInitializable
{
    void Initialize(int statisticTimeFrame);
    IList<TPayload> GetStatisticAsOf(DateTime asOfDateTime);
    void Enqueue(TPayload value);
    void Clear();
}
