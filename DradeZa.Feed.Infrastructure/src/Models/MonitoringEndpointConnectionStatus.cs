/*
 * Connection states for a monitored endpoint. By their descriptions, Missing means no contact for
 * more than 15 seconds and Lost for more than one minute. Undefined is zero and so the default.
 */
using System.ComponentModel;

namespace DradeZa.Feed.Infrastructure.Models;

public enum MonitoringEndpointConnectionStatus
{
    [Description("Connection status unknown.")]
    Undefined,

    [Description("Connection to a previous received endpoint is gone for more than 1 min.")]
    Lost,

    [Description("Connection to a previous received endpoint is gone for more than 15 sec.")]
    Missing,

    [Description("Connection is ok.")]
    Alive,
}
