/*
 * Re-sends initialisation data to the expert, announcer, television and scoreboard devices through
 * SignalR hub proxies, either for one device or for all of them, chosen by a command parameter.
 * Each send is gated by the user mode or by a feature permission from PermissionProvider. A
 * subscription to the competition tree keeps the selected competition and segment, and the ODF
 * messages, the start list and the scoreboard names are built from that selection. The send
 * methods are async void, so OnInitDevice starts each one in turn without waiting for the hub
 * calls to finish.
 */
using System;
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Segments;
using ServiceContracts.Odf;
using ServiceContracts.Odf.Models;
using ServiceContracts.Permissions;
using ServiceContracts.ScoreBoard;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.RunSegment.ViewModels
{
    public class RunSegmentInitDevicesViewModel : ExtendedBaseViewModel
    {
        private readonly IHubProxy _liveHub;
        private readonly IHubProxy _odfHub;

        private readonly IHubProxy _runSegmentHub;

        private readonly IHubProxy _scoreboardControlHub;

        private readonly IHubProxy _televisionControlHub;

        private CompetitionDto _competitionDto;
        private SegmentDto _segmentDto;

        public RunSegmentInitDevicesViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            _liveHub = serviceFactory.GetLiveHub();
            _scoreboardControlHub = serviceFactory.GetScoreBoardControlHub();
            _televisionControlHub = serviceFactory.GetTelevisionControlHub();
            _runSegmentHub = serviceFactory.GetRunSegmentHub();
            _odfHub = serviceFactory.GetOdfHub();

            // The command takes a nullable DeviceType, so a binding that passes no parameter
            // reaches OnInitDevice as null and does nothing.
            CommandInitDevice = new DelegateCommand<DeviceType?>(OnInitDevice);

            // Until the first tree selection arrives, both cached DTOs stay null, and the ODF and
            // scoreboard-name sends return without contacting any hub.
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>()
                .Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        public ICommand CommandInitDevice { get; }

        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            _competitionDto = args.SelectedCompetition;
            _segmentDto = args.SelectedSegment;
        }

        /// <summary>
        /// Maps the device type to the sends it needs; for example SCB runs the scoreboard init,
        /// then the names, then the ODF messages, but only in competition mode.
        /// </summary>
        private void OnInitDevice(DeviceType? deviceType)
        {
            if (!deviceType.HasValue)
            {
                return;
            }

            switch (deviceType.Value)
            {
                case DeviceType.All:
                    SendInitExpert();
                    SendInitAnnouncer();
                    SendInitTelevision();
                    SendInitScoreBoard();
                    SendScoreboardNames();

                    // The ODF condition for All is the SCB condition or the TV condition, so the
                    // ODF set is sent once when either device qualifies, not twice.
                    if (PermissionProvider.UserMode == UserModeDto.CompetitionMode ||
                        PermissionProvider.Permissions[PermissionForFeatureDto.Television])
                    {
                        SendInitialOdfMessages();
                    }

                    break;
                case DeviceType.Announcer:
                    SendInitAnnouncer();
                    break;
                case DeviceType.SCB:
                    SendInitScoreBoard();
                    SendScoreboardNames();

                    if (PermissionProvider.UserMode == UserModeDto.CompetitionMode)
                    {
                        SendInitialOdfMessages();
                    }

                    break;
                case DeviceType.TV:
                    SendInitTelevision();

                    if (PermissionProvider.Permissions[PermissionForFeatureDto.Television])
                    {
                        SendInitialOdfMessages();
                    }

                    break;
                case DeviceType.Expert:
                    SendInitExpert();
                    break;
                // Any DeviceType value not handled above raises an ArgumentOutOfRangeException
                // that carries the offending value.
                default:
                    throw new ArgumentOutOfRangeException(nameof(deviceType), deviceType, null);
            }
        }

        private async void SendInitAnnouncer()
        {
            // When the user lacks the announcer permission, the announcer gets nothing, even when
            // All was chosen.
            if (PermissionProvider.Permissions[PermissionForFeatureDto.Announcer])
            {
                await _liveHub.Invoke("ResendDataToAnnouncer");
            }
        }

        private async void SendInitExpert()
        {
            await _runSegmentHub.Invoke<Response>("ResendAllProgramDataToExpert", new Request());
        }

        private async void SendInitialOdfMessages()
        {
            // Every ODF request needs the competition id, so without a selected competition
            // neither the ODF messages nor the start list go out.
            if (_competitionDto == null)
            {
                return;
            }

            // One request object is reused, and only MessageType changes between calls, so all
            // seven messages share the same competition id and flags. Each call is awaited before
            // the next, so they leave in this order: PcsCalculation, Panel, RuleDetails, Category,
            // Competition, CompetitionType, CompetitionSegment.
            var request = new CreateCompetitionOdfRequest
            {
                CompetitionIdentifier = new Identifier
                {
                    Id = _competitionDto.Id
                },
                MessageType = OdfTableCompetition.PcsCalculation,
                IsParticAll = true,
                OdfModificationIndicator = OdfModificationIndicatorTypeDto.Start,
                HovtpOnly = true
            };

            await _odfHub.Invoke("CreateCompetitionOdf", request);

            request.MessageType = OdfTableCompetition.Panel;
            await _odfHub.Invoke("CreateCompetitionOdf", request);

            request.MessageType = OdfTableCompetition.RuleDetails;
            await _odfHub.Invoke("CreateCompetitionOdf", request);

            request.MessageType = OdfTableCompetition.Category;
            await _odfHub.Invoke("CreateCompetitionOdf", request);

            request.MessageType = OdfTableCompetition.Competition;
            await _odfHub.Invoke("CreateCompetitionOdf", request);

            request.MessageType = OdfTableCompetition.CompetitionType;
            await _odfHub.Invoke("CreateCompetitionOdf", request);

            request.MessageType = OdfTableCompetition.CompetitionSegment;
            await _odfHub.Invoke("CreateCompetitionOdf", request);

            // The start list goes last and only when a segment is also selected, reusing the
            // HovtpOnly value set on the ODF request, which is true.
            if (_segmentDto != null)
            {
                await _odfHub.Invoke("SendStartList", new SendStartListRequest
                {
                    SegmentId = _segmentDto.Id,
                    IsTeamCompetition = _competitionDto.IsTeamCompetition,
                    HovtpOnly = request.HovtpOnly
                });
            }
        }

        private async void SendInitScoreBoard()
        {
            // Scoreboard init depends only on competition mode; no scoreboard permission is
            // checked here.
            if (PermissionProvider.UserMode != UserModeDto.CompetitionMode)
            {
                return;
            }
            await _scoreboardControlHub.Invoke<Response>("ResendInitDataToScoreboard", new Request());
        }

        private async void SendInitTelevision()
        {
            if (!PermissionProvider.Permissions[PermissionForFeatureDto.Television])
            {
                return;
            }
            await _televisionControlHub.Invoke<Response>("ResendInitDataToTelevision", new Request());
        }
        
        private async void SendScoreboardNames()
        {
            // Scoreboard names need both competition mode and a selected competition; if either is
            // missing the method returns before building a request.
            if (PermissionProvider.UserMode != UserModeDto.CompetitionMode)
            {
                return;
            }
            
            if (_competitionDto == null)
            {
                return;
            }
            var request = new UpdateScoreboardNamesRequest {CompetitionId = _competitionDto.Id};
            await _scoreboardControlHub.Invoke("UpdateScoreboardNames", request);
        }
    }
}
