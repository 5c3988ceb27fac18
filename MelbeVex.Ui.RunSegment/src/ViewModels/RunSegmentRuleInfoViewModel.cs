using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using Prism.Mvvm;
using ServiceContracts;
using ServiceContracts.Events.Segments;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.RunSegment.ViewModels
{
    /// <summary>
    /// Shows the names of the rule and of the verification that apply to the segment selected in
    /// the competition tree; the pre-segment and run segment views navigate to it.
    /// </summary>
    public class RunSegmentRuleInfoViewModel : BindableBase
    {
        private readonly IHubProxy _segmentHub;
        private string _ruleName;
        private string _verificationName;

        public RunSegmentRuleInfoViewModel(IEventAggregator eventAggregator, IServiceFactory serviceFactory)
        {
            _segmentHub = serviceFactory.GetSegmentHub();
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnTreeViewSelectionChanged);
        }

        public string RuleName
        {
            get => _ruleName;
            set => SetProperty(ref _ruleName, value);
        }

        public string VerificationName
        {
            get => _verificationName;
            set => SetProperty(ref _verificationName, value);
        }

        private async void OnTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            // Without a segment there is no rule to show.
            if (args.SelectedSegment == null)
            {
                RuleName = null;
                VerificationName = null;
                return;
            }

            var request = new SegmentRequest { Segment = new ServiceContracts.Settings.Identifier { Id = args.SelectedSegment.Id } };
            var response = await _segmentHub.Invoke<GetSegmentRuleInfoResponse>("GetSegmentRuleInfo", request);
            RuleName = response?.RuleName;
            VerificationName = response?.VerificationName;
        }
    }
}
