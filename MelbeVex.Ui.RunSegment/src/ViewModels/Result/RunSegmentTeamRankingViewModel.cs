/*
 * Keeps a team ranking list for display and rebuilds it each time a RankingTeam message arrives
 * from the live handler under "PublishRankingTeamChanges". Each update clears the list, maps every
 * detail to a TeamRankingWrapper with a display rank and current-team flag, then builds a fresh
 * grouped and sorted ListCollectionView over it. Selecting a team competition in the competition
 * tree also clears the list. Changes to the bound collection run through the application
 * dispatcher.
 */
namespace MelbeVex.Ui.RunSegment.ViewModels.Result
{
    using Prism.Mvvm;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Data;
    using AutoMapper;
    using MelbeVex.Ui.Infrastructure.Events;
    using MelbeVex.Ui.Infrastructure.Interfaces;
    using Prism.Events;
    using ServiceContracts.Publisher;

    public class RunSegmentTeamRankingViewModel : BindableBase
    {
        public ObservableCollection<TeamRankingWrapper> TeamRankingDetails { get; }

        private ListCollectionView _teamRankingsView;
        public ListCollectionView TeamRankingsView
        {
            get => _teamRankingsView;
            set
            {
                _teamRankingsView = value;
                RaisePropertyChanged(nameof(TeamRankingsView));
            }
        }

        public RunSegmentTeamRankingViewModel()
        { }

        /// <summary>
        /// Both subscriptions are made only in this constructor.
        /// </summary>
        public RunSegmentTeamRankingViewModel(IEventAggregator eventAggregator, ILiveHandler liveHandler)
        {
            TeamRankingDetails = new ObservableCollection<TeamRankingWrapper>();
            liveHandler.On<RankingTeam>("PublishRankingTeamChanges", HandleTeamRanking);
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        private void AddRanking(RankingDetailTeam ranking, bool isCurrent)
        {
            var rankingWrapper = Mapper.Map<TeamRankingWrapper>(ranking);
            // A rank of 0 shows IrmStatus instead of a number. For example, Rank 5 shows "5",
            // while Rank 0 shows the detail's status text.
            rankingWrapper.DisplayRank = ranking.Rank == 0 ? ranking.IrmStatus : ranking.Rank.ToString();
            rankingWrapper.IsCurrent = isCurrent;
            // Invoke waits for the dispatcher, so entries are added in the order of Details.
            // Without an Application the entry is not added.
            Application.Current?.Dispatcher?.Invoke(() =>
            {
                TeamRankingDetails.Add(rankingWrapper);
            });
        }

        private void ClearResults()
        {
            Application.Current?.Dispatcher?.Invoke(() =>
            {
                TeamRankingDetails.Clear();
            });
        }

        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs selectedCompetitionTreeItemChangedArgs)
        {
            if (selectedCompetitionTreeItemChangedArgs.SelectedCompetition != null && selectedCompetitionTreeItemChangedArgs.SelectedCompetition.IsTeamCompetition)
            {
                ClearResults();
            }
        }

        private void CreateListCollectionView()
        {
            Application.Current?.Dispatcher?.Invoke(() =>
            {
                // A new view replaces the old one on every update, and the setter's notification
                // makes bindings pick it up.
                TeamRankingsView = new ListCollectionView(TeamRankingDetails);
                // Grouping on QualifiedForFinalRound, with that field sorted descending, puts the
                // qualified group (true) first. Within each group, SortOrder ascending decides the
                // order.
                TeamRankingsView.GroupDescriptions?.Add(new PropertyGroupDescription(nameof(RankingDetailTeam.QualifiedForFinalRound)));
                TeamRankingsView.SortDescriptions.Add(new SortDescription(nameof(RankingDetailTeam.QualifiedForFinalRound), ListSortDirection.Descending));
                TeamRankingsView.SortDescriptions.Add(new SortDescription(nameof(RankingDetailTeam.SortOrder), ListSortDirection.Ascending));
            });
        }

        private void HandleTeamRanking(RankingTeam rankingTeamDetails)
        {
            ClearResults();
            rankingTeamDetails.Details.ToList().ForEach(team =>
            {
                // Only the team whose TeamId equals CurrentTeamId gets IsCurrent set.
                AddRanking(team, team.TeamId.Equals(rankingTeamDetails.CurrentTeamId));
            });
            CreateListCollectionView();
        }
    }
}
