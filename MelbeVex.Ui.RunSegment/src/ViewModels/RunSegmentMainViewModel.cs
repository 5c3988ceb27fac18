/*
 * Reacts to live-hub pushes received through ILiveHandler. Start list changes are only cached. A
 * current-skater change closes any open edit view and navigates TechnicalPanelDetailsRegion to a
 * view that matches the type of the new start list item. Both handlers run their work on the WPF
 * dispatcher, and they skip it when Application.Current or its dispatcher is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Events;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Interfaces;
using ServiceContracts.Publisher;

namespace MelbeVex.Ui.RunSegment.ViewModels
{
    public class RunSegmentMainViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// Navigation parameter keys that WarmupGroupView reads to get the group's competitors and
        /// its number.
        /// </summary>
        private const string GROUP_NUMBER = "groupNumber";
        private const string MEMBERS = "members";

        private readonly IEventAggregator _eventAggregator;
        private IList<StartListItem> _currentStartList;

        public RunSegmentMainViewModel(IEventAggregator eventAggregator, ILiveHandler liveHandler)
        {
            _eventAggregator = eventAggregator;

            liveHandler.On<StartListChanges>(nameof(ILive.PublishStartListChanges), StartListChanged);
            liveHandler.On<CurrentSkaterChanges>(nameof(ILive.PublishCurrentSkaterChanges),
                CurrentSkaterChanged);
        }

        /// <summary>
        /// Set from outside after construction; LoadView and OnNavigatedFrom both need it to be
        /// assigned.
        /// </summary>
        public IRegionManager RegionManager { get; set; }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            NavigationHelper.RemoveCompetitionTree(RegionManager);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        public void CurrentSkaterChanged(CurrentSkaterChanges response)
        {
            // Dispatcher.Invoke runs synchronously, so the edit-view close event is published
            // before the navigation for the new item starts.
            Application.Current?.Dispatcher?.Invoke(delegate
            {
                CloseEditView();
                UpdateStartList(response);
            });
        }

        public void StartListChanged(StartListChanges response)
        {
            Application.Current?.Dispatcher?.Invoke(() => { _currentStartList = response.StartList; });
        }

        public void UpdateStartList(CurrentSkaterChanges response)
        {
            LoadView(response);
        }

        private void CloseEditView()
        {
            _eventAggregator.GetEvent<CloseEditViewEvent>().Publish(true);
        }

        private void LoadView(CurrentSkaterChanges response)
        {
            var item = response.StartListItem;
            if (item is CompetitorItem)
            {
                RegionManager.RequestNavigate("TechnicalPanelDetailsRegion", "RunSegmentScoreView");
            }

            if (item is WarmupGroupItem warmupGroup)
            {
                // If no start list has arrived yet, the member list is empty. The query is
                // deferred, so the warmup group number is matched only when WarmupGroupView
                // enumerates it, over the list captured at this point.
                var members = (_currentStartList ?? Enumerable.Empty<StartListItem>()).Where(listItem =>
                                  listItem is CompetitorItem competitor && competitor.WarmupGroupNumber.Equals(warmupGroup.WarmupGroupNumber))
                              .Select(s => (CompetitorItem) s);
                if (RegionManager.Regions.ContainsRegionWithName("RankingContainerRegion"))
                {
                    // ToList copies the views first, because removing from the region while
                    // enumerating its live Views collection would change the collection being
                    // iterated.
                    foreach (var view in RegionManager.Regions["RankingContainerRegion"].Views.ToList())
                    {
                        RegionManager.Regions["RankingContainerRegion"].Remove(view);
                    }
                }

                RegionManager.RequestNavigate("TechnicalPanelDetailsRegion", "WarmupGroupView",
                    new NavigationParameters {{MEMBERS, members}, {GROUP_NUMBER, warmupGroup.WarmupGroupNumber}});
            }

            if (item is IceResurfacingItem)
            {
                RegionManager.RequestNavigate("TechnicalPanelDetailsRegion", "IceResurfacingView");
            }
        }
    }
}
