/*
 * Internal heartbeat timer: initialized with a heartbeat value and started; delegates taking
 * ITsfMonitoringMetrics subscribe or unsubscribe, and reporting to the stdk agent is switched
 * separately.
 */
namespace DradeZa.Feed.Infrastructure.Interfaces;

using System;

internal interface IMonitoringEndpointTimer : IDisposable, IInitializable
{
    void Initialize(uint heartBeat);
    void Start();
    void SubscribeHeartBeat(Action<ITsfMonitoringMetrics> @delegate);
    void UnSubscribeHeartBeat(Action<ITsfMonitoringMetrics> @delegate);
    void StartReportingToStdkAgent();
    void StopReportingToStdkAgent();
    bool ReportingToStdkAgent { get; }
}
