/*
 * Checks every SignalR hub method call against the "Client" value in the connection's HTTP query
 * string and throws HubException("Forbidden") before the method runs when the check fails. The
 * allowed-client list comes from AuthorizeClientsAttribute on the hub method, or from the hub
 * class when the method has none. An empty list places no limit on which client names may call.
 * After the list check, some client names get further checks per hub through
 * IPermissionManagement: purchased features or the user mode. Connecting is never filtered,
 * because OnConnectedAsync only passes the call on.
 */
using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace MelbeVex.Infrastructure.Common.Connections
{
    public class AuthorizeClientsFilter : IHubFilter
    {
        private IPermissionManagement _permissionManagement;

        public AuthorizeClientsFilter(IPermissionManagement permissions)
        {
            _permissionManagement = permissions;
        }

        public async ValueTask<object> InvokeMethodAsync(HubInvocationContext invocationContext, Func<HubInvocationContext, ValueTask<object>> next)
        {
            var http = invocationContext.Context.GetHttpContext();
            var hubName = invocationContext.Hub.GetType().Name;
            // The method attribute wins whenever it yields a non-null ClientList, even an empty
            // one, so an empty method-level list lifts any class-level restriction.
            var customAttribute = (invocationContext.HubMethod.GetCustomAttribute(typeof(AuthorizeClientsAttribute)) as AuthorizeClientsAttribute)?.ClientList
                ?? GetAllowedClientsFrom(invocationContext.Hub.GetType());
            if (!Authorize(http, hubName, customAttribute))
            {
                // Throwing here means next is never invoked, so the hub method does not run and
                // the caller receives the "Forbidden" error.
                throw new HubException("Forbidden");
            }
            return await next(invocationContext);
        }
      
        public async Task OnConnectedAsync(HubLifetimeContext context, Func<HubLifetimeContext, Task> next)
        {
            await next(context);
        }

        private bool Authorize(HttpContext http, string hubName, List<string> allowedClients)
        {
            // A connection with no HTTP context cannot supply a client name and is always refused.
            if (http == null)
            {
                return false;
            }
            // A missing "Client" key yields an empty string, which the next check rejects.
            var clientName = http.Request.Query["Client"].ToString();
            if (string.IsNullOrWhiteSpace(clientName))
            {
                return false;
            }
            // The list is matched case-insensitively, but the switch below compares exact strings,
            // so "tvg" passes this list check, matches no case, and reaches the final return true.
            if (allowedClients.Count > 0 && !allowedClients.Contains(clientName, StringComparer.OrdinalIgnoreCase))
            {
                return false;
            }
            switch (clientName)
            {
                //TVG is connecting to TVG or Live
                case "TVG":
                    // TVG is only restricted on these two hubs; on any other hub it falls through
                    // to being allowed.
                    if (hubName == "TelevisionHub" || hubName == "LiveHub")
                    {
                        if (!_permissionManagement.IsFeaturePurchased(PermissionForFeature.Television))
                        {
                            return false;
                        }
                    }
                    break;
                //ScoreBoard is connecting to ScoreBoard or Live
                case "SCB":
                    if (hubName == "ScoreBoardHub" || hubName == "LiveHub")
                    {
                        // Scoreboard clients need Olympic user mode rather than a purchased
                        // feature.
                        if (_permissionManagement.GetUserMode() != UserMode.Olympic)
                        {
                            return false;
                        }
                    }
                    break;
                // Announcer is checked against its feature no matter which hub it calls.
                case "Announcer":
                    if (!_permissionManagement.IsFeaturePurchased(PermissionForFeature.Announcer))
                    {
                        return false;
                    }
                    break;
                case "UI":
                    if (hubName == "CsvHub" && !_permissionManagement.IsFeaturePurchased(PermissionForFeature.Oac))
                    {
                        return false;
                    }
                    
                    if (hubName == "TextOutputHub" && !_permissionManagement.IsFeaturePurchased(PermissionForFeature.TextOutput))
                    {
                        return false;
                    }
                    //UI is connecting to  OlympicBroadCastHub
                    if (hubName == "OlympicBroadcastServiceHub" && (!_permissionManagement.IsFeaturePurchased(PermissionForFeature.Welvitor) && !_permissionManagement.IsFeaturePurchased(PermissionForFeature.Television)))
                    {
                        return false;
                    }
                    if (hubName == "ScoreBoardControlHub" && !_permissionManagement.IsFeaturePurchased(PermissionForFeature.Scoreboard))
                    {
                        return false;
                    }
                    if (hubName == "TelevisionControlHub" && !_permissionManagement.IsFeaturePurchased(PermissionForFeature.Television))
                    {
                        return false;
                    }
                    break;
                // Backend and Scoring skip every feature and mode check.
                case "Backend":
                case "Scoring":
                    return true;
            }
            // Any other non-blank client name that passed the list check is allowed.
            return true;
             
        }

        private static List<string> GetAllowedClientsFrom(Type hubType)
        {
            // With no class attribute an empty list is returned, which Authorize treats as no
            // restriction on client names.
            return (hubType.GetCustomAttribute(typeof(AuthorizeClientsAttribute)) as AuthorizeClientsAttribute)?.ClientList ?? new List<string>();
        }
    }
}
