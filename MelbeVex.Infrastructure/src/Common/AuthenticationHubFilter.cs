/*
 * Guards each SignalR hub method call in order. It first blocks the four feed methods in
 * MethodsWhichRequirePurchase unless the timing and scoring feed feature is purchased. It then
 * rejects any call whose HTTP request lacks a matching ClientSecret query value, and only then
 * passes the context on to next.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Primitives;

namespace MelbeVex.Infrastructure.Common
{
    public class AuthenticationHubFilter : IHubFilter
    {
        private IPermissionManagement _permissionManagement;
        /// <summary>
        /// Hub method names are compared ordinally, so the case must match exactly.
        /// </summary>
        static readonly HashSet<string> MethodsWhichRequirePurchase = new HashSet<string>(StringComparer.Ordinal)
            { 
                "SendAllCompetitionTopics", 
                "SendSegmentResultOfficialTopics",
                "SendSegmentResultTopics", 
                "SendSegmentStartListTopics" 
            };

        public AuthenticationHubFilter(IPermissionManagement permissionManagement)
        {
            _permissionManagement = permissionManagement;
        }

        public async ValueTask<object> InvokeMethodAsync(
            HubInvocationContext context, Func<HubInvocationContext, ValueTask<object>> next)
        {
            // The purchase check runs before authentication, so an unpurchased feed method reports
            // the purchase error even to a caller without a valid secret.
            if (MethodsWhichRequirePurchase.Contains(context.HubMethod.Name) && !_permissionManagement.IsFeaturePurchased(PermissionForFeature.TimingScoringFeed))
            {
                throw new HubException("Feature not purchased.");
            }

            if (!IsAuthenticated(context))
            {
                throw new HubException("Unauthorized.");
            }

            return await next(context);
        }

        static bool IsAuthenticated(HubInvocationContext ctx)
        {
            // GetHttpContext can return null, which gives a null secret that then fails the
            // IsNullOrEmpty check.
            string clientSecret = ctx.Context.GetHttpContext()?.Request.Query["ClientSecret"].ToString();
            return !string.IsNullOrEmpty(clientSecret) && clientSecret.Equals("{CLIENT-SECRET-PLACEHOLDER}", StringComparison.Ordinal);
        }
    }
}
