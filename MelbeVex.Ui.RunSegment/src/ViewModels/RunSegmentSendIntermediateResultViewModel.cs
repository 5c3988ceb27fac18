/*
 * Sends one command that shows the intermediate results screen for the segment last selected in
 * the competition tree, on the scoreboard, on television, or on both. Each output is gated by its
 * own feature permission. PermissionProvider must be set before the command runs.
 */
using System.Windows.Input;
using Prism.Events;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using ServiceContracts.Events.Segments;
using ServiceContracts.Permissions;
using ServiceContracts.ScoreBoard;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.RunSegment.ViewModels
{
    public class RunSegmentSendIntermediateResultViewModel : ViewModelBase
    {
        private readonly IHubProxy _scoreBoardControlHub;
        private readonly IHubProxy _televisionControlHub;
        private SegmentDto _segment;

        public RunSegmentSendIntermediateResultViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            _scoreBoardControlHub = serviceFactory.GetScoreBoardControlHub();
            _televisionControlHub = serviceFactory.GetTelevisionControlHub();

            CommandSendIntermediateToScb = new DelegateCommand(OnSendIntermediateResult);

            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>()
                .Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        public ICommand CommandSendIntermediateToScb { get; }

        public IPermissionProvider PermissionProvider { get; set; }

        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            _segment = args.SelectedSegment;
        }

        private async void OnSendIntermediateResult()
        {
            // If no segment has been selected, SegmentId falls back to 0 instead of failing.
            var request = new PresentResultRequest
            {
                Screen = Screen.IntermediateResults,
                SegmentId = _segment?.Id ?? 0
            };
            // The same request object goes to both hubs, and the television call waits until the
            // scoreboard call completes. With neither permission, nothing is sent.
            if (PermissionProvider.Permissions[PermissionForFeatureDto.Scoreboard])
            {
                await _scoreBoardControlHub.Invoke("PresentResult", request);
            }

            if (PermissionProvider.Permissions[PermissionForFeatureDto.Television])
            {
                await _televisionControlHub.Invoke("PresentResult", request);
            }
        }
    }
}
