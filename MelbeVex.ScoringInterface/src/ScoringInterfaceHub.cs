/*
 * SignalR hub for scoring clients that forwards every call to ScoringInterfaceService, usually
 * passing Clients.Caller so the service can answer the connection that made the call. On connect
 * it logs the event, and only a connection whose id matches the scoring id is marked connected,
 * registered with ConnectionHandling and sent its feature flags. On disconnect it logs a warning
 * and removes the connection. ConnectionHandling and LoggingWrapper are settable properties, not
 * constructor arguments, so they must be assigned before connection events arrive or those
 * handlers throw on null.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Permissions;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts;
using ServiceContracts.ScoringInterface;
using DradeZa.FigureSkating.Scoring.ServiceContracts;

namespace MelbeVex.ScoringInterface
{
    public class ScoringInterfaceHub : Hub<IScoringServer>, IScoringServerToFsm, IScoringInterfaceInternal
    {
        /// <summary>
        /// Compared against the connection id from GetConnectionInformation; only a connection with
        /// exactly this id is registered when it connects.
        /// </summary>
        private const string SCORING = "Scoring";
        private readonly IPermissionManagement _permissionManagement;
        private readonly ScoringInterfaceService _scoringInterfaceService;

        /// <summary>
        /// Assigned through the property rather than the constructor, so it stays null until set;
        /// both connection handlers dereference it.
        /// </summary>
        public IConnectionHandling ConnectionHandling { get; set; }
        public ILoggingWrapper LoggingWrapper { get; set; }
        public ISessionManager SessionManager { get; set; }

        public ScoringInterfaceHub(IPermissionManagement permissionManagement,
            ScoringInterfaceService scoringInterfaceService)
        {
            _permissionManagement = permissionManagement;
            _scoringInterfaceService = scoringInterfaceService;
        }

        public override async Task OnConnectedAsync()
        {
            LoggingWrapper.Info(this.GetLogMessage(ConnectionStatus.Connected, null));
            var connectionInformation = this.GetConnectionInformation();

            // string.Equals here is ordinal and case-sensitive, so "scoring" would not match; a
            // connection that does not match skips registration but still reaches the base call.
            if (connectionInformation.ConnectionId.Equals(SCORING))
            {
                connectionInformation.Connected = true;
                await UpdateConnection(connectionInformation);
            }

            await base.OnConnectedAsync();
        }

        public override async Task OnDisconnectedAsync(System.Exception? exception)
        {
            LoggingWrapper.Warn(this.GetLogMessage(ConnectionStatus.Disconnected, exception));
            // Runs for every connection, not only the scoring one, so removal is attempted even
            // for connections that were never registered on connect.
            var connectionInformation = this.GetConnectionInformation();
            connectionInformation.Connected = false;
            ConnectionHandling.RemoveConnection(connectionInformation);

            await base.OnDisconnectedAsync(exception);
        }

        /// <summary>
        /// init and verify default to false and are passed through unchanged; the service receives
        /// Clients.Caller so it can reply to the sending connection.
        /// </summary>
        public Task<List<ElementDto>> UpdateElements(List<ElementDto> elements, bool init = false, bool verify = false)
        {
            return _scoringInterfaceService.UpdateElements(elements, Clients.Caller, init, verify);
        }

        public Task<List<ComponentScoreDto>> UpdateComponents(List<ComponentScoreDto> components, JudgeDto judge)
        {
            return _scoringInterfaceService.UpdateComponents(components, judge, Clients.Caller);
        }

        public Task<List<DeductionScoreDto>> UpdateDeductions(List<DeductionScoreDto> deductions, JudgeDto judge)
        {
            return _scoringInterfaceService.UpdateDeductions(deductions, judge, Clients.Caller);
        }

        public Task<List<ElementScoreDto>> UpdateElementGoe(List<ElementScoreDto> elementScores, JudgeDto judge)
        {
            return _scoringInterfaceService.UpdateElementGoe(elementScores, judge, Clients.Caller);
        }

        public Task UpdatePanelStatus(PanelStateDto panelState)
        {
            return _scoringInterfaceService.UpdatePanelStatus(panelState, Clients.Caller);
        }

        /// <summary>
        /// Order matters: the internal id mapping is added before the connection entry is added or
        /// updated, then a keep-alive is sent, and only then are feature flags pushed to the
        /// caller.
        /// </summary>
        private async Task UpdateConnection(global::ServiceContracts.Publisher.ConnectionResponse connectionInformation)
        {
            ConnectionHandling.AddInternalId(connectionInformation.Name, connectionInformation.InternalId, connectionInformation.Ip, connectionInformation.Port);
            ConnectionHandling.AddOrUpdate(connectionInformation);
            ConnectionHandling.SendKeepAlive();

            var scoringPermissions = GetScoringPermissions();
            await Clients.Caller.EnableFeatures(scoringPermissions);
        }

        /// <summary>
        /// A new dictionary is built on each call, so the flags reflect purchase state at connect
        /// time. For example, if only technical cues are purchased, the caller receives
        /// ShowTechnicalCuesGrid true and the other two flags false.
        /// </summary>
        private Dictionary<PermissionForScoringFeatureDto, bool> GetScoringPermissions()
        {
            return new Dictionary<PermissionForScoringFeatureDto, bool>
            {
                {
                    PermissionForScoringFeatureDto.ShowExternalServices,
                    _permissionManagement.IsFeaturePurchased(PermissionForFeature.ScoringExternalServices)
                },
                {
                    PermissionForScoringFeatureDto.ShowComponentMarks,
                    _permissionManagement.IsFeaturePurchased(PermissionForFeature.ScoringComponentMarkPrompts)
                },
                {
                    PermissionForScoringFeatureDto.ShowTechnicalCuesGrid,
                    _permissionManagement.IsFeaturePurchased(PermissionForFeature.ScoringTechnicalCues)
                }
            };
        }

        public Task Help(int judgeId)
        {
            return _scoringInterfaceService.Help(judgeId, Clients.Caller);
        }

        public Task<ScoresConfirmedDto> ScoresConfirmed(JudgeDto judge, bool confirmed)
        {
            return _scoringInterfaceService.ScoresConfirmed(judge, confirmed, Clients.Caller);
        }

        /// <summary>
        /// Lookup methods like this one do not receive Clients.Caller; their result goes back only
        /// as the invocation's return value.
        /// </summary>
        public Task<List<ElementTypeDto>> GetCustomElementTypes(CategoryGroup categoryGroup, int segmentId)
        {
            return _scoringInterfaceService.GetCustomElementTypes(categoryGroup, segmentId);
        }

        public Task<List<ElementGroupDto>> GetElementGroupInformation(CategoryGroup categoryGroup, int segmentId)
        {
            return _scoringInterfaceService.GetElementGroupInformation(categoryGroup, segmentId);
        }

        public Task<EventDto> GetEventInformation(int segmentId)
        {
            return _scoringInterfaceService.GetEventInformation(segmentId);
        }

        public Task<EmptyDto> UpdateCutterTimes(List<ElementDto> elements)
        {
            return _scoringInterfaceService.UpdateCutterTimes(elements, Clients.Caller);
        }

        public Task<FsmStatusDto> GetFsmStatus()
        {
            return _scoringInterfaceService.GetFsmStatus();
        }

        /// <summary>
        /// Unlike the other methods this call is synchronous, and the service's Response is
        /// returned as is.
        /// </summary>
        public Response UpdateSkater(Request request)
        {
            return _scoringInterfaceService.UpdateSkater(request);
        }
    }
}
