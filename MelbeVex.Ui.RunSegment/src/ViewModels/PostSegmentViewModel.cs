/*
 * Keeps a medal table up to date by combining pushes from the live handler with selections from
 * the competition tree. A tree selection change clears the table and records the selected
 * competition, category and segment. It also decides whether team or individual data is read and
 * whether medals are shown. Each ranking push stores its detail list and rebuilds the table on the
 * UI thread, reading whichever stored list IsTeamEvent selects. After a selection change the table
 * therefore stays empty until the next push arrives.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Interfaces;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.Publisher;
using ServiceContracts.ScoreBoard;

namespace MelbeVex.Ui.RunSegment.ViewModels
{
    public class PostSegmentViewModel : ExtendedBaseViewModel, INavigationAware
    {
        private bool _hideOutputPanels;
        private bool _isTeamEvent;
        private IList<RankingDetail> _rankingDetails;
        private IList<RankingDetailTeam> _rankingTeamDetails;
        private CategoryDto _selectedCategory;
        private CompetitionDto _selectedCompetition;
        private SegmentDto _selectedSegment;
        private bool _showMedals;

        public bool HideOutputPanels
        {
            get => _hideOutputPanels;
            set
            {
                _hideOutputPanels = value;
                RaisePropertyChanged(nameof(HideOutputPanels));
            }
        }

        public bool IsTeamEvent
        {
            get => _isTeamEvent;
            set
            {
                _isTeamEvent = value;
                RaisePropertyChanged(nameof(IsTeamEvent));
            }
        }

        /// <summary>
        /// Rebuilt from scratch by FillRankings with one row per competitor holding a medal place,
        /// plus placeholder rows; every change to it goes through the application dispatcher.
        /// </summary>
        public ObservableCollection<MedalWrapper> MedalRanking { get; }

        public IRegionManager RegionManager { get; set; }
        public CategoryDto SelectedCategory
        {
            get => _selectedCategory;
            set
            {
                _selectedCategory = value;
                RaisePropertyChanged(nameof(SelectedCategory));
            }
        }
        public CompetitionDto SelectedCompetition
        {
            get => _selectedCompetition;
            set
            {
                _selectedCompetition = value;
                RaisePropertyChanged(nameof(SelectedCompetition));
            }
        }
        public SegmentDto SelectedSegment
        {
            get => _selectedSegment;
            set
            {
                _selectedSegment = value;
                RaisePropertyChanged(nameof(SelectedSegment));
            }
        }

        public bool ShowMedals
        {
            get => _showMedals;
            set
            {
                _showMedals = value;
                RaisePropertyChanged(nameof(ShowMedals));
            }
        }

        /// <summary>
        /// The live handler subscriptions are keyed by the pushed message names. The individual and
        /// team feeds each keep their own stored list, so a push of one kind leaves the other list
        /// as it was.
        /// </summary>
        public PostSegmentViewModel(IEventAggregator eventAggregator, ILiveHandler liveHandler)
        {
            MedalRanking = new ObservableCollection<MedalWrapper>();

            liveHandler.On<Ranking>("PublishRankingChanges", HandleRanking);
            liveHandler.On<RankingTeam>("PublishRankingTeamChanges", HandleTeamRanking);
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(CompetitionTreeSelectionChangedHandler);
        }

        /// <summary>
        /// Returning true makes Prism reuse this instance for every navigation request to the view,
        /// so the subscriptions made in the constructor are kept across visits.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Removes the competition tree and passes the navigated-from notification on to the views
        /// in the individual ranking region.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            NavigationHelper.RemoveCompetitionTree(RegionManager);
            PrismCommon.CallNavigatedFromRegions(RegionManager, "PostSegmentRankingRegion", navigationContext);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Both ranking regions are navigated on every visit, whether or not the selected
            // competition is a team event.
            RegionManager.RequestNavigate("PostSegmentRankingRegion", "RunSegmentRankingView");
            RegionManager.RequestNavigate("PostSegmentTeamRankingRegion", "RunSegmentTeamRankingView");
        }

        private void CompetitionTreeSelectionChangedHandler(SelectedCompetitionTreeItemChangedArgs args)
        {
            // Prism's default subscription runs this handler on the thread that published the
            // event, so the clear is marshalled to the UI thread. Invoke waits, so the table is
            // empty before the new selection is recorded.
            System.Windows.Application.Current?.Dispatcher?.Invoke(() =>
            {
                MedalRanking.Clear();
            });
            // A missing competition counts as an individual event; this flag chooses which stored
            // list FillRankings reads on the next push.
            IsTeamEvent = args.SelectedCompetition != null && args.SelectedCompetition.IsTeamCompetition;

            // Medals are shown only when a segment is selected and flagged as a medal segment;
            // having no segment selected hides them.
            if (args.SelectedSegment != null && args.SelectedSegment.IsMedalSegment)
            {
                ShowMedals = true;
            }
            else
            {
                ShowMedals = false;
            }

            SelectedSegment = args.SelectedSegment;
            SelectedCategory = args.SelectedCategory;
            SelectedCompetition = args.SelectedCompetition;
        }

        /// <summary>
        /// Rows are built place by place, so the table is ordered by place and a shared place
        /// yields several rows. Example: individual first ranks 1, 2, 2 give rows 1 A, 2 B, 2 C,
        /// then one empty placeholder for each other Place value up to 4 that nobody holds.
        /// </summary>
        private void FillRankings()
        {
            MedalRanking.Clear();

            // Only Place values numbered 1 to 4 are used, in Enum.GetValues order, which sorts
            // them by underlying value.
            Place[] places = Enum.GetValues(typeof(Place)).Cast<Place>().Where(v => (int) v >= 1 && (int) v <= 4).ToArray();
            for (int i = 0; i < places.Length; i++)
            {
                Place place = places[i];

                if (IsTeamEvent)
                {
                    // Team rows match on Rank; a null stored list (no push received yet) takes the
                    // placeholder branch.
                    List<RankingDetailTeam> rankings = _rankingTeamDetails?
                        .Where(d => d.Rank == (int)place).ToList();

                    if (rankings != null && rankings.Any())
                    {
                        foreach (MedalWrapper medalWrapper in rankings.Select(rankingTeamDetail => new MedalWrapper(place)
                        {
                            CompetitorId = rankingTeamDetail.TeamId,
                            Name = rankingTeamDetail.Name,
                            Noc = rankingTeamDetail.Noc
                        }))
                        {
                            MedalRanking.Add(medalWrapper);
                        }
                    }
                    else
                    {
                        // A place nobody holds still gets a row carrying only the place.
                        MedalRanking.Add(new MedalWrapper(place));
                    }
                }
                else
                {
                    // Individual rows match on the first entry of Ranks, which must exist for
                    // every stored detail.
                    List<RankingDetail> rankings = _rankingDetails?
                        .Where(d => d.Ranks[0] == (int)place).ToList();

                    if (rankings != null && rankings.Any())
                    {
                        foreach (MedalWrapper medalWrapper in rankings.Select(rankingDetail => new MedalWrapper(place)
                        {
                            CompetitorId = rankingDetail.CompetitorId,
                            Name = rankingDetail.Name,
                            Noc = rankingDetail.Noc
                        }))
                        {
                            MedalRanking.Add(medalWrapper);
                        }
                    }
                    else
                    {
                        MedalRanking.Add(new MedalWrapper(place));
                    }
                }
            }
        }

        private void HandleRanking(Ranking ranking)
        {
            _rankingDetails = ranking.Details;
            // Invoke runs the rebuild synchronously on the UI thread; with no running application
            // the details are stored but the table is not rebuilt.
            System.Windows.Application.Current?.Dispatcher?.Invoke(FillRankings);
        }

        private void HandleTeamRanking(RankingTeam ranking)
        {
            // Team details are copied into a list before the rebuild reads them.
            _rankingTeamDetails = ranking.Details.ToList();
            System.Windows.Application.Current?.Dispatcher?.Invoke(FillRankings);
        }
    }
}
