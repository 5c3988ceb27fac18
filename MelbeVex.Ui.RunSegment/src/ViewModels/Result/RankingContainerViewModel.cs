/*
 * Hosts the ranking details region and switches it between the individual and the team ranking
 * view. Setting ShowTeamRanking raises a change notification and then asks RegionManager to
 * navigate RankingDetailsRegion, so RegionManager must be assigned before the first set. The
 * choice is saved when the container is navigated away from and restored on return. Competition
 * tree selections recompute whether the team view may be shown.
 */
using System.Diagnostics.CodeAnalysis;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;

using Prism.Regions;

namespace MelbeVex.Ui.RunSegment.ViewModels.Result
{
    using Prism.Mvvm;

    public class RankingContainerViewModel : BindableBase, INavigationAware
    {
        private bool _isTeamEvent;
        private bool _showTeamRanking;
        /// <summary>
        /// Updated only in OnNavigatedFrom, so switching views while the container stays open does
        /// not change it until the container is left.
        /// </summary>
        private bool _wasTeamRankingLastShown;

        public bool IsTeamEvent
        {
            get => _isTeamEvent;
            set
            {
                _isTeamEvent = value;
                RaisePropertyChanged(nameof(IsTeamEvent));
            }
        }

        public IRegionManager Manager { get; set; }
        public IRegionManager RegionManager { get;  set; }

        public bool ShowTeamRanking
        {
            get => _showTeamRanking;
            set
            {
                _showTeamRanking = value;
                RaisePropertyChanged(nameof(ShowTeamRanking));
                RegionManager.RequestNavigate("RankingDetailsRegion", ShowTeamRanking ? "RunSegmentTeamRankingView" : "RunSegmentRankingView");
            }
        }

        public RankingContainerViewModel()
        {
        }

        public RankingContainerViewModel(IEventAggregator eventAggregator)
        {
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _wasTeamRankingLastShown = ShowTeamRanking;
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Restoring goes through the ShowTeamRanking setter, so arriving here also navigates
            // the details region again.
            ShowTeamRanking = _wasTeamRankingLastShown;
        }

        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs selectedCompetitionTreeItemChangedArgs)
        {
            IsTeamEvent = selectedCompetitionTreeItemChangedArgs.SelectedCompetition != null && selectedCompetitionTreeItemChangedArgs.SelectedCompetition.IsTeamCompetition;
            // Example: leaving with the team view shown stores true. Selecting a non-team
            // competition then shows the individual view, and selecting a team competition later
            // shows the team view again.
            ShowTeamRanking = _wasTeamRankingLastShown && IsTeamEvent;
        }
    }
}
