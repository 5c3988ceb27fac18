/*
 * SignalR hub pipeline step that blocks incoming hub calls unless the connection's query string
 * carries the expected ClientSecret value. Four feed-sending methods also require the
 * TimingScoringFeed feature to be purchased. Returning false from OnBeforeIncoming stops the call
 * before it reaches the hub.
 */
using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.AspNet.SignalR.Hubs;

namespace MelbeVex.Infrastructure.Common
{
    public class AuthenticationPipeLineModule : HubPipelineModule
    {
        public IPermissionManagement PermissionManagement { get; set; }

        protected override bool OnBeforeIncoming(IHubIncomingInvokerContext context)
        {
            var methodName = context.MethodDescriptor.Name;

            // The feature check runs before authentication, so without the feature these four
            // calls are refused whatever the secret. PermissionManagement must be set before any
            // of them arrives.
            if(string.Equals(methodName, "SendAllCompetitionTopics")
               || string.Equals(methodName, "SendSegmentResultOfficialTopics")
               || string.Equals(methodName, "SendSegmentResultTopics")
               || string.Equals(methodName, "SendSegmentStartListTopics"))
            {
                if(!PermissionManagement.IsFeaturePurchased(PermissionForFeature.TimingScoringFeed))
                    return false;
            }

            return IsAuthenticated(context) && base.OnBeforeIncoming(context);
        }

        private static bool IsAuthenticated(IHubIncomingInvokerContext context)
        {
            // Get returns null when the key is absent, so the exact, case-sensitive comparison
            // runs only when a value was sent.
            return context.Hub.Context.QueryString.Get("ClientSecret") != null 
                && context.Hub.Context.QueryString["ClientSecret"].Equals("{CLIENT-SECRET-PLACEHOLDER}");
        }
    }
}
