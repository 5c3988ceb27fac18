/*
 * Extension methods that read the HTTP request behind a SignalR hub call and turn it into
 * connection details and log text. GetConnectionInformation fills a ConnectionResponse from
 * request headers, the query string and both connection endpoints. GetLogMessage builds a line per
 * connection status on top of it. The endpoint lookups fall back to "Unknown"; the name and id can
 * come back empty, or null without an HTTP context.
 */
using Castle.Components.DictionaryAdapter;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts.Publisher;

namespace MelbeVex.Infrastructure.Common.Connections;

public static class HubLoggingExtension
{
    private const string UNKNOWN = "Unknown";


    public static ConnectionResponse GetConnectionInformation(this Hub hub)
    {
        var http = hub.Context.GetHttpContext();
        var connectionName = GetConnectionName(hub);

        // Name and ConnectionId share one value, the Name header or query value. InternalId is the
        // Id query value. Ip and Port describe the remote client, while HostIp and HostPort
        // describe the local side as the client addressed it.
        return new ConnectionResponse
        {
            HubName = hub.GetType().Name,
            Name = connectionName,
            ConnectionId = connectionName,
            InternalId = GetConnectionId(hub),
            Type = ConnectionTypeDto.SignalR,
            HostIp = GetLocalIpAddress(http),
            HostPort = GetLocalPort(http),
            // Internal
            InternalIds = new List<string>(),
            Ips = new List<string>(),
            Ports = new List<string>(),
            Ip = hub.GetIp(),
            Port = hub.GetPort()
        };
    }

    public static string? GetLogMessage(this Hub hub, ConnectionStatus status, System.Exception? exception = null)
    {
        var response = hub.GetConnectionInformation();

        // Disconnected says the client closed the connection when no exception is passed, and time
        // out otherwise. Statuses not listed give an empty string.
        switch (status)
        {
            case ConnectionStatus.Connected:
                return $"SignalR connected -> Hub Name: {response.HubName}; Subscriber: {response.Name}; ConnectionId: {response.ConnectionId}; IP: {hub.GetIp()} Port: {hub.GetPort()}";

            case ConnectionStatus.Disconnected:
                return $"SignalR {(exception == null ? "Client explicitly closed the connection" : "Client time out")} -> Hub Name: {response.HubName}; Subscriber: {response.Name}; ConnectionId: {response.ConnectionId}; IP: {hub.GetIp()} Port: {hub.GetPort()}";

            case ConnectionStatus.Reconnected:
                return $"SignalR reconnected -> Hub Name: {response.HubName}; Subscriber: {response.Name}; ConnectionId: {response.ConnectionId}; IP: {hub.GetIp()} Port: {hub.GetPort()}";

            default:
                return string.Empty;
        }
    }

    private static string? GetConnectionId(Hub hub)
    {
        return hub.Context.GetHttpContext()?.Request.Query["Id"].ToString();
    }

    private static string? GetConnectionName(Hub hub)
    {
        var http = hub.Context.GetHttpContext();
        // The header wins over the query string. A missing key gives an empty string, so the query
        // is tried next; null results only without an HTTP context.
        var name = http?.Request.Headers["Name"].ToString();

        if (!string.IsNullOrEmpty(name))
        {
            return name;
        }

        return http?.Request.Query["Name"].ToString();
    }

    private static string GetIp(this Hub hub)
    {
        var ip = hub.Context.GetHttpContext()?.Connection.RemoteIpAddress?.ToString();

        if (string.IsNullOrEmpty(ip))
        {
            return UNKNOWN;
        }

        // A colon marks an IPv6 text. The loopback "::1" becomes "localhost", any other such
        // address is wrapped in square brackets, and IPv4 text is returned unchanged.
        if (ip.Contains(":"))
        {
            return ip.Equals("::1", StringComparison.Ordinal)
                 ? "localhost"
                 : $"[{ip}]";
        }

        return ip;
    }

    private static string GetLocalIpAddress(Microsoft.AspNetCore.Http.HttpContext? http)
    {
        // Try Host header first → this is what sender/client used
        var hostHeader = http?.Request.Host.Host;

        if (!string.IsNullOrEmpty(hostHeader))
            return hostHeader;

        // fallback: actual server IP (what it sees itself as)
        var local = http?.Connection.LocalIpAddress?.ToString();
        if (!string.IsNullOrEmpty(local))
            return local;

        return UNKNOWN;
    }

    private static string GetLocalPort(Microsoft.AspNetCore.Http.HttpContext? http)
    {
        // The Host header carries no port when the client used the scheme's default port. The
        // fallback LocalPort is an int, so it always yields text once an HTTP context exists.
        var hostPort = http?.Request.Host.Port?.ToString();
        if (!string.IsNullOrEmpty(hostPort))
            return hostPort;

        var localPort = http?.Connection.LocalPort.ToString();
        if (!string.IsNullOrEmpty(localPort))
            return localPort;

        return UNKNOWN;
    }

    private static string? GetPort(this Hub hub)
    {
        // RemotePort is an int, so only a missing HTTP context leads to "Unknown".
        var port = hub.Context.GetHttpContext()?.Connection.RemotePort.ToString();

        if (!string.IsNullOrEmpty(port))
        {
            return port;
        }

        return UNKNOWN;
    }
}
