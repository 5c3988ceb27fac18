/*
 * Disposable timer controlled by Start and Stop, with SendMonitoringData also callable on its own.
 */
using System;

namespace DradeZa.Feed.Infrastructure.Interfaces;

internal interface IMonitoringTimer : IDisposable
{
    void Start();

    void Stop();

    void SendMonitoringData();
}
