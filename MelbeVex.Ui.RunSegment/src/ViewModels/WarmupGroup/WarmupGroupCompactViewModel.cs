/*
 * Shows one warmup group in compact form and lets the user start it, end it or close back to the
 * ranking view. Navigation supplies the group number and its members. The start and end commands
 * each send a ChangeSegmentState request with the WarmupGroup selection type to the run segment
 * hub. The close command navigates RankingContainerRegion back to RankingContainerView.
 */
namespace MelbeVex.Ui.RunSegment.ViewModels.WarmupGroup
{
    using MelbeVex.Ui.Infrastructure.Events;
    using Prism.Events;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Input;
    using DevExpress.Mvvm;
    using Prism.Regions;
    using ServiceContracts.RunPerformance;
    using ServiceContracts;
    using ServiceContracts.SignalR;

    using MelbeVex.Ui.Infrastructure.Permissions;

    using ServiceContracts.Publisher;
    #pragma warning disable 1998

    public class WarmupGroupCompactViewModel : ViewModelBase, INavigationAware
    {
        /// <summary>
        /// Keys read from the navigation parameters in OnNavigatedTo.
        /// </summary>
        private const string GROUP_NUMBER = "groupNumber";
        private const string MEMBERS = "members";
        /// <summary>
        /// Hub proxy obtained once from the service factory in the constructor and used for every
        /// action sent.
        /// </summary>
        private readonly IHubProxy _runSegment;
        private int _groupNumber;

        public ICommand CommandEndWarmup { get; }
        public ICommand CommandClose { get; }
        public ICommand CommandStartWarmupGroup { get; }

        public int GroupNumber
        {
            get => _groupNumber;
            set
            {
                _groupNumber = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<CompetitorItem> Competitors { get; } = new ObservableCollection<CompetitorItem>();

        public IPermissionProvider PermissionProvider { get; set; }
        /// <summary>
        /// Assigned from outside rather than through the constructor; HandleClose needs it set
        /// before the close command runs.
        /// </summary>
        public IRegionManager RegionManager { get; set; }

        public WarmupGroupCompactViewModel(IServiceFactory serviceFactory)
        {
            CommandStartWarmupGroup = new DelegateCommand(HandleStartWarmupGroup);
            CommandEndWarmup = new DelegateCommand(HandleEndWarmup);
            CommandClose = new DelegateCommand(HandleClose);
            _runSegment = serviceFactory.GetRunSegmentHub();
        }

        private void HandleClose()
        {
            RegionManager.RequestNavigate("RankingContainerRegion", "RankingContainerView");
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var competitors = navigationContext.Parameters[MEMBERS] as System.Collections.Generic.IEnumerable<CompetitorItem>;

            // The group number parameter must be present as a boxed int, or the unboxing cast
            // throws.
            GroupNumber = (int) navigationContext.Parameters[GROUP_NUMBER];

            // When members is missing or is not a CompetitorItem sequence, the previous
            // competitors stay shown; otherwise the list is fully replaced.
            if (competitors != null)
            {
                Competitors.Clear();
                foreach (var member in competitors)
                {
                    Competitors.Add(member);
                }
            }

        }

        private void HandleEndWarmup()
        {
            SendAction(RunSegmentActions.EndWarmupGroup);
        }

        private void HandleStartWarmupGroup()
        {
            SendAction(RunSegmentActions.StartWarmupGroup);
        }

        /// <summary>
        /// Async void so it can run from a command without blocking. The hub's Response is
        /// discarded and any exception from Invoke is swallowed, so nothing is reported back to the
        /// view.
        /// </summary>
        private async void SendAction(RunSegmentActions action)
        {
            var request = new ChangeSegmentStateRequest { Action = action, SelectionType = StartListSelectionTypes.WarmupGroup };
            try
            {
                await _runSegment.Invoke<Response>("ChangeSegmentState", request);
            }
            catch
            {
                // The hub could not be reached; the segment keeps its last broadcast state.
            }
        }
    }
}
