/*
 * Loads competition settings and competitions through a hub proxy and shows them as a tree of
 * competitions, categories and segments. It keeps two lists: _allEvents holds everything from the
 * last load, and Events holds what is displayed after filtering by the selected ice rink. Work
 * starts from the constructor's event subscriptions (tree update requests, saved or cancelled
 * competitions, database changes, edit mode, live schedule status) and from navigation. Setting
 * SelectedCompetitionSetting starts ReloadCompetitions, which clears the selection, rebuilds both
 * lists and loads the rink options of the first competition. Setting SelectedIceRink refilters
 * Events from _allEvents, and every change of SelectedItem updates CompetitionTreeCache and
 * publishes a TreeViewSelectionChangedEvent.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using AutoMapper;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Events.Segments;
using ServiceContracts.Publisher;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Interfaces;
using MelbeVex.Ui.Infrastructure.Permissions;
using ServiceContracts.Permissions;

namespace MelbeVex.Ui.Infrastructure.ViewModels
{
    /// <summary>
    /// IsNavigationTarget returns true, so Prism reuses this instance for each navigation to its
    /// region, and OnNavigatedTo runs again with the new parameters.
    /// </summary>
    public class CompetitionTreeViewModel : BindableBase, INavigationAware
    {
        /// <summary>
        /// The unfiltered result of the last ReloadCompetitions. Events is always rebuilt from it,
        /// and live status updates search it, so segments hidden by the rink filter still get
        /// updated.
        /// </summary>
        private readonly ObservableCollection<CompetitionDto> _allEvents;
        /// <summary>
        /// Obtained once from the factory. Every server call goes through it, naming the hub method
        /// as a string.
        /// </summary>
        private readonly IHubProxy _competitionHub;
        /// <summary>
        /// Resolved once here and published by PublishEventMessage on each selection change.
        /// </summary>
        private readonly TreeViewSelectionChangedEvent _treeViewSelectionChangedEvent;
        /// <summary>
        /// Set from navigation parameters in SetSelectableCategories; the team variant is only set
        /// when this one is.
        /// </summary>
        private CompetitionTreeSelectionSpecifier _competitionTreeSelectionSpecifier;
        private CompetitionTreeSelectionSpecifier _competitionTreeSelectionSpecifierTeam;
        private bool _isCompactView;
        private bool _isSelectionLocked;
        private CompetitionSettingsDto _selectedCompetitionSetting;
        private RinkOption _selectedIceRink;
        private object _selectedItem;

        /// <summary>
        /// Leaves the hub, the event and every collection unset; the members that reload, filter or
        /// publish need the other constructor.
        /// </summary>
        public CompetitionTreeViewModel()
        {
        }

        public CompetitionTreeViewModel(IEventAggregator eventAggregator, IServiceFactory factory,
            ILiveHandler liveHandler)
        {
            _competitionHub = factory.GetCompetitionOnlyHub();
            CompetitionSettings = new ObservableCollection<CompetitionSettingsDto>();
            Events = new ObservableCollection<CompetitionDto>();
            _allEvents = new ObservableCollection<CompetitionDto>();
            AvailableIceRinks = new ObservableCollection<RinkOption>();

            // Handles requests from elsewhere to reload the tree and restore a given selection.
            eventAggregator.GetEvent<TreeViewNeedsUpdateEvent>()
                .Subscribe(HandleTreeViewNeedsUpdate);

            eventAggregator.GetEvent<CompetitionSavedEvent>()
                .Subscribe(OnCompetitionSaved);
            // The cancelled competition's id is not used; the whole tree is reloaded from the
            // first setting. The returned task is not awaited.
            eventAggregator.GetEvent<CompetitionCancelledEvent>()
                .Subscribe(id => OnCompetitionCancelled());
            // Only a true value triggers a reload, inside OnDatabaseChanged; the returned task is
            // not awaited.
            eventAggregator.GetEvent<DatabaseChangedEvent>()
                .Subscribe(b => OnDatabaseChanged(b));

            // Live "ScheduleStatus" pushes update the status fields of a matching segment in
            // place.
            liveHandler.On<ScheduleStatusResponse>("ScheduleStatus", OnScheduleStatusChanged);

            _treeViewSelectionChangedEvent = eventAggregator.GetEvent<TreeViewSelectionChangedEvent>();

            // Edit mode locks the selection through IsSelectionLocked.
            eventAggregator.GetEvent<EnableEditMode>().Subscribe(OnEditChanged);

            // Starts the first load in the background. Selecting the first setting runs the
            // setter, which then starts ReloadCompetitions; with no settings the value is null and
            // ReloadCompetitions only clears Events.
            Task.Run(ReloadCompetitionSettings)
                .ContinueWith(t => SelectedCompetitionSetting = CompetitionSettings.FirstOrDefault());
        }

        public ObservableCollection<RinkOption> AvailableIceRinks { get; set; }
        public ObservableCollection<CompetitionSettingsDto> CompetitionSettings { get; }
        /// <summary>
        /// Set from outside. HandleSelectedItemChanged and PublishEventMessage call it on every
        /// selection change, so it must be set before the selection can change.
        /// </summary>
        public ICompetitionTreeCache CompetitionTreeCache { get; set; }
        public ObservableCollection<CompetitionDto> Events { get; set; }

        public bool IsCompactView
        {
            get => _isCompactView;
            set
            {
                _isCompactView = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Computed on each read from PermissionProvider, which is set from outside.
        /// </summary>
        public bool IsIceRinkDropdownVisible => IsMultiRinkEnabled;

        /// <summary>
        /// This is false when the PermissionProvider is not set, when it has no permission map, or
        /// when the MultiIceRink entry is absent or false. The feature is looked up by name, so
        /// this stays false while the contracts do not define it.
        /// </summary>
        private bool IsMultiRinkEnabled =>
            (PermissionProvider?.Permissions != null) &&
            Enum.TryParse("MultiIceRink", out PermissionForFeatureDto multiIceRink) &&
            PermissionProvider.Permissions.TryGetValue(multiIceRink, out var isEnabled) &&
            isEnabled;

        /// <summary>
        /// Set by OnEditChanged when EnableEditMode is published.
        /// </summary>
        public bool IsSelectionLocked
        {
            get => _isSelectionLocked;
            set
            {
                _isSelectionLocked = value;
                RaisePropertyChanged();
            }
        }

        public IPermissionProvider PermissionProvider { get; set; }
        public IRegionManager RegionManager { get; set; }

        /// <summary>
        /// SetProperty raises the change only when a different specifier is assigned.
        /// </summary>
        public CompetitionTreeSelectionSpecifier SelectableCategories
        {
            get => _competitionTreeSelectionSpecifier;
            set => SetProperty(ref _competitionTreeSelectionSpecifier, value);
        }

        public CompetitionTreeSelectionSpecifier SelectableCategoriesTeam
        {
            get => _competitionTreeSelectionSpecifierTeam;
            set => SetProperty(ref _competitionTreeSelectionSpecifierTeam, value);
        }

        /// <summary>
        /// The setter raises the change and starts ReloadCompetitions on a background task without
        /// waiting, even when the same setting is assigned again. OnCompetitionSaved and
        /// ReloadCompetitionTree avoid this by writing the field, raising the change themselves and
        /// awaiting the reload.
        /// </summary>
        public CompetitionSettingsDto SelectedCompetitionSetting
        {
            get => _selectedCompetitionSetting;
            set
            {
                _selectedCompetitionSetting = value;
                RaisePropertyChanged();
                Task.Run(ReloadCompetitions);
            }
        }

        /// <summary>
        /// A null rink, rink Id 0 ("All") or a disabled multi-rink feature all give a null or zero
        /// id, and the tree is then shown unfiltered. LoadAvailableIceRinks sets this property, so
        /// loading rink options also refilters the tree.
        /// </summary>
        public RinkOption SelectedIceRink
        {
            get => _selectedIceRink;
            set
            {
                _selectedIceRink = value;
                RaisePropertyChanged();
                var rinkId = IsMultiRinkEnabled ? value?.Id : null;
                FilterTreeByRink(rinkId);
            }
        }

        /// <summary>
        /// Every assignment, including null, updates the cache and publishes a selection event.
        /// SetSelectedItemFrom writes the field directly when it only needs to move the highlight.
        /// </summary>
        public object SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                RaisePropertyChanged();
                HandleSelectedItemChanged();
            }
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// The selection specifiers are read from the navigation parameters before the reload. As
        /// an async void method, the navigation caller does not wait for the reload.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            SetSelectableCategories(navigationContext);
            await ReloadCompetitions();
        }

        /// <summary>
        /// Returns the input unchanged when multi-rink is off or the rink id is null or 0.
        /// Otherwise it builds new competition objects holding only the segments whose RinkId
        /// equals the id, and drops empty categories and competitions. Example: for rink 2, a
        /// competition whose category A has segments on rinks 1, 2 and none, and whose category B
        /// has one segment on rink 1, becomes one competition with a copy of A holding only the
        /// rink 2 segment.
        /// </summary>
        private System.Collections.Generic.IEnumerable<CompetitionDto> FilterCompetitionsByRink(
            System.Collections.Generic.IEnumerable<CompetitionDto> competitions, int? rinkId)
        {
            if (!IsMultiRinkEnabled || !rinkId.HasValue || rinkId.Value == 0)
                return competitions;

            var selectedRinkId = rinkId.Value;

            var filteredCompetitions = new System.Collections.Generic.List<CompetitionDto>();

            foreach (var competition in competitions)
            {
                var filteredCategories = new System.Collections.Generic.List<CategoryDto>();

                foreach (var category in competition.Categories ?? System.Linq.Enumerable.Empty<CategoryDto>())
                {
                    // Categories with a null or empty segment list are left out of the filtered
                    // tree.
                    if (category.Segments == null || !System.Linq.Enumerable.Any(category.Segments))
                        continue;

                    // The filtered list holds the same segment objects as _allEvents, so status
                    // changes on them show in both trees.
                    var filteredSegments = category.Segments
                        .Where(s => SegmentMatchesIceRinkFilter(s, selectedRinkId))
                        .ToList();

                    if (!filteredSegments.Any())
                        continue;

                    // AutoMapper creates a new CategoryDto, so assigning the filtered Segments to
                    // it leaves the category in _allEvents with all its segments.
                    var filteredCategory = Mapper.Map<CategoryDto>(category);
                    filteredCategory.Segments = filteredSegments;
                    filteredCategories.Add(filteredCategory);
                }

                if (!filteredCategories.Any())
                    continue;

                // Only the listed properties are carried over; any other property of
                // CompetitionDto keeps its default in the filtered copy.
                var filteredCompetition = new CompetitionDto
                {
                    Id = competition.Id,
                    Name = competition.Name,
                    ShortName = competition.ShortName,
                    IsTeamCompetition = competition.IsTeamCompetition,
                    SettingsId = competition.SettingsId,
                    IsInternationalCompetition = competition.IsInternationalCompetition,
                    IsMultiSportCompetition = competition.IsMultiSportCompetition,
                    CustomSetupName = competition.CustomSetupName,
                    Categories = new System.Collections.Generic.List<CategoryDto>()
                };

                foreach (var category in filteredCategories)
                {
                    filteredCompetition.Categories.Add(category);
                }

                filteredCompetitions.Add(filteredCompetition);
            }

            return filteredCompetitions;
        }

        private void FilterTreeByRink(int? rinkId)
        {
            // Nothing has been loaded yet, so there is nothing to filter; the rink choice is
            // applied by ReloadCompetitions later.
            if (_allEvents == null || _allEvents.Count == 0)
                return;

            // Runs on the UI thread because Events is bound to the view and this can be reached
            // from background reloads.
            Application.Current.Dispatcher.Invoke(() =>
            {
                var selectedItem = SelectedItem;
                Events.Clear();

                var filteredCompetitions = FilterCompetitionsByRink(_allEvents, rinkId);
                Events.AddRange(filteredCompetitions);

                // The previous item is looked up by Id in the rebuilt Events. Assigning the match
                // goes through the setter and publishes again. If there is no match, for example a
                // segment on another rink, the field keeps the old object.
                if (selectedItem != null)
                {
                    var newSelection = SearchInCompetitionsForSameAs(selectedItem);
                    if (newSelection != null)
                    {
                        SelectedItem = newSelection;
                    }
                }
            });
        }

        /// <summary>
        /// The cache is updated first because PublishEventMessage reads CachedCompetition and
        /// CachedCategory from it for category and segment selections.
        /// </summary>
        private void HandleSelectedItemChanged()
        {
            CompetitionTreeCache.SetCachedItems(SelectedItem, Events);
            PublishEventMessage();
        }

        /// <summary>
        /// A Competition request with no competition means a full reset: reload settings and select
        /// the first one, whose setter starts a reload that is not awaited. Otherwise the
        /// competitions are reloaded, the rink options of the given competition replace those of
        /// the first competition that ReloadCompetitions loaded, and then the selection from args
        /// is restored.
        /// </summary>
        private async void HandleTreeViewNeedsUpdate(SelectedCompetitionTreeItemChangedArgs args)
        {
            if (args.SelectedType == TreeViewSelectionTypes.Competition && args.SelectedCompetition == null)
            {
                await ReloadCompetitionSettings()
                    .ContinueWith(t => { SelectedCompetitionSetting = CompetitionSettings.FirstOrDefault(); });
            }
            else
            {
                await ReloadCompetitions();
                if (args.SelectedCompetition != null)
                {
                    await LoadAvailableIceRinks(args.SelectedCompetition.Id);
                }

                SetSelectedItemFrom(args);
            }
        }

        /// <summary>
        /// Builds the rink options for one competition from its RinkName, RinkName2 and RinkName3.
        /// When multi-rink is off, or the request fails, the options are cleared and no rink is
        /// selected.
        /// </summary>
        private async Task LoadAvailableIceRinks(int competitionId)
        {
            if (!IsMultiRinkEnabled)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    AvailableIceRinks.Clear();
                    SelectedIceRink = null;
                });
                return;
            }

            try
            {
                // Taken before the await so the user's rink can be kept. Example: with rink 2
                // selected, a competition with only RinkName and RinkName3 gives options 0, 1 and
                // 3; Id 2 is not found, so "All" is selected.
                var currentSelectionId = SelectedIceRink?.Id;
                var response = await _competitionHub.Invoke<GetCompetitionDetailsResponse>(
                    "GetCompetitionDetailsById",
                    new GetCompetitionDetailsRequest
                    {
                        Competition = new Identifier { Id = competitionId }
                    });

                var competitionDetails = response;
                Application.Current.Dispatcher.Invoke(() =>
                {
                    AvailableIceRinks.Clear();

                    if (competitionDetails?.Competition == null)
                    {
                        SelectedIceRink = null;
                        return;
                    }

                    var competition = competitionDetails.Competition;
                    var hasRink1 = !string.IsNullOrWhiteSpace(competition.RinkName);
                    var hasRink2 = !string.IsNullOrWhiteSpace(competition.RinkName2);
                    var hasRink3 = !string.IsNullOrWhiteSpace(competition.RinkName3);

                    // With no named rinks the list stays empty, with no "All" entry either, and
                    // the selection is cleared, so the tree is unfiltered.
                    if (!hasRink1 && !hasRink2 && !hasRink3)
                    {
                        SelectedIceRink = null;
                        return;
                    }

                    // Id 0 is the "All" option, which FilterCompetitionsByRink treats as no
                    // filter.
                    AvailableIceRinks.Add(new RinkOption
                    {
                        Id = 0,
                        Name = "All",
                        DisplayText = "All"
                    });

                    // The Ids 1, 2 and 3 follow the RinkName, RinkName2 and RinkName3 fields and
                    // are compared with each segment's RinkId in SegmentMatchesIceRinkFilter.
                    if (hasRink1)
                    {
                        var rink1 = new RinkOption
                        {
                            Id = 1,
                            Name = competition.RinkName,
                            DisplayText = competition.RinkName
                        };
                        AvailableIceRinks.Add(rink1);
                    }

                    if (hasRink2)
                    {
                        var rink2 = new RinkOption
                        {
                            Id = 2,
                            Name = competition.RinkName2,
                            DisplayText = competition.RinkName2
                        };
                        AvailableIceRinks.Add(rink2);
                    }

                    if (hasRink3)
                    {
                        var rink3 = new RinkOption
                        {
                            Id = 3,
                            Name = competition.RinkName3,
                            DisplayText = competition.RinkName3
                        };
                        AvailableIceRinks.Add(rink3);
                    }

                    var selectedRink = AvailableIceRinks.FirstOrDefault(r => r.Id == currentSelectionId);
                    // Assigning here runs FilterTreeByRink. Its own Dispatcher.Invoke runs at once
                    // because this code is already on the UI thread.
                    SelectedIceRink = selectedRink ?? AvailableIceRinks.FirstOrDefault();
                });
            }
            catch (Exception)
            {
                // Any exception from the request or from building the list is swallowed here,
                // leaving an empty list and no selected rink.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    AvailableIceRinks.Clear();
                    SelectedIceRink = null;
                });
            }
        }

        private async Task OnCompetitionCancelled()
        {
            await ReloadCompetitionTree();
        }

        private void OnCompetitionSaved(int competitionId)
        {
            // After the settings reload, the saved competition is fetched to find its settings
            // entry. That entry is written to the field, so the setter does not start its own
            // reload, and the reload is awaited here instead. If no setting matches, the field
            // becomes null and ReloadCompetitions only clears Events. The continuation is not
            // awaited, so this method returns before any of it runs.
            Task.Run(ReloadCompetitionSettings).ContinueWith(async t =>
            {
                var detail = await _competitionHub.Invoke<GetCompetitionDetailsResponse>("GetCompetitionDetailsById",
                    new GetCompetitionDetailsRequest
                    {
                        Competition = new Identifier {Id = competitionId}
                    });

                _selectedCompetitionSetting =
                    CompetitionSettings.FirstOrDefault(s => s.SettingsId.Id.Equals(detail.Competition.SettingsId));
                RaisePropertyChanged(nameof(SelectedCompetitionSetting));

                await ReloadCompetitions();
                // ReloadCompetitions loaded the rinks of the first competition; this call replaces
                // them with those of the saved competition.
                await LoadAvailableIceRinks(competitionId);
            });
        }

        private async Task OnDatabaseChanged(bool changed)
        {
            if (changed)
            {
                await ReloadCompetitionTree();
            }
        }

        private void OnEditChanged(bool isEditing)
        {
            IsSelectionLocked = isEditing;
        }

        /// <summary>
        /// Only a segment that is a SegmentTreeItemWrapper receives the status; an unknown segment
        /// id is ignored. The search covers the unfiltered _allEvents on the UI thread, so a
        /// segment hidden by the rink filter is still updated.
        /// </summary>
        private void OnScheduleStatusChanged(ScheduleStatusResponse statusResponse)
        {
            // The status is looked up and written on the UI thread, so it does not overlap reloads
            // that replace _allEvents there.
            Application.Current.Dispatcher?.Invoke(() =>
            {
                // Every competition must have a Categories list and every category a Segments
                // list. With no matching id, the result is null and SetStatus does nothing.
                var segmentWrapper = _allEvents.SelectMany(e => e.Categories).SelectMany(c => c.Segments)
                    .FirstOrDefault(s => s.Id.Equals(statusResponse.SegmentId));
                SetStatus(statusResponse, segmentWrapper as SegmentTreeItemWrapper);
            });
        }

        /// <summary>
        /// Maps the selection to the event payload. Null gives type None with no other data. A
        /// CompetitionDto gives Competition. A CategoryDto gives Category plus the cached
        /// competition. Any other object is reported as a Segment with the cached competition and
        /// category; a value that is not a SegmentDto becomes a null SelectedSegment.
        /// </summary>
        private void PublishEventMessage()
        {
            if (SelectedItem == null)
            {
                _treeViewSelectionChangedEvent.Publish(new SelectedCompetitionTreeItemChangedArgs
                {
                    SelectedType = TreeViewSelectionTypes.None
                });
                return;
            }

            var eventMessage = new SelectedCompetitionTreeItemChangedArgs();
            if (SelectedItem is CompetitionDto eventDto)
            {
                eventMessage.SelectedType = TreeViewSelectionTypes.Competition;
                eventMessage.SelectedCompetition = eventDto;
                eventMessage.SelectedCompetitionSettings = SelectedCompetitionSetting;
            }
            else
            {
                eventMessage.SelectedCompetition = CompetitionTreeCache.CachedCompetition;
                eventMessage.SelectedCompetitionSettings = SelectedCompetitionSetting;
                if (SelectedItem is CategoryDto category)
                {
                    eventMessage.SelectedCategory = category;
                    eventMessage.SelectedType = TreeViewSelectionTypes.Category;
                }
                else
                {
                    eventMessage.SelectedCategory = CompetitionTreeCache.CachedCategory;
                    eventMessage.SelectedSegment = SelectedItem as SegmentDto;
                    eventMessage.SelectedType = TreeViewSelectionTypes.Segment;
                }
            }

            _treeViewSelectionChangedEvent.Publish(eventMessage);
        }

        /// <summary>
        /// The selection is cleared first, which publishes a None selection, because the old item
        /// objects are about to be replaced.
        /// </summary>
        private async Task ReloadCompetitions()
        {
            Application.Current.Dispatcher.Invoke(() => SelectedItem = null);

            if (SelectedCompetitionSetting == null)
            {
                // Without a setting, only the displayed list is cleared; _allEvents keeps its last
                // content.
                Application.Current.Dispatcher.Invoke(Events.Clear);
                return;
            }

            var competitions = new System.Collections.Generic.List<CompetitionDto>();

            var response = await _competitionHub.Invoke<GetCompetitionListResponse>("GetCompetitionList",
                new GetCompetitionListRequest
                {
                    SettingsId = SelectedCompetitionSetting.SettingsId.Id
                });
            competitions.AddRange(response.Competitions);

            // Each plain SegmentDto is replaced by a SegmentTreeItemWrapper made by AutoMapper.
            // OnScheduleStatusChanged only updates segments of that type. The segments are copied
            // into children first, so that clearing the category's list does not lose them.
            foreach (var category in competitions.SelectMany(comp => comp.Categories))
            {
                var children = new System.Collections.Generic.List<SegmentDto>();
                children.AddRange(category.Segments);
                category.Segments.Clear();

                foreach (var segment in children)
                {
                    category.Segments.Add(Mapper.Map<SegmentTreeItemWrapper>(segment));
                }
            }

            // Both lists are replaced on the UI thread. The current rink filter is applied at
            // once, and a rink chosen later by LoadAvailableIceRinks filters again.
            Application.Current.Dispatcher.Invoke(() =>
            {
                _allEvents.Clear();
                _allEvents.AddRange(competitions);

                Events.Clear();
                Events.AddRange(FilterCompetitionsByRink(_allEvents, SelectedIceRink?.Id));
            });

            var firstCompetition = competitions.FirstOrDefault();
            // Rink options follow the first competition returned. An empty list, or a first Id of
            // 0 or less, clears the options instead.
            if (firstCompetition != null && firstCompetition.Id > 0)
            {
                await LoadAvailableIceRinks(firstCompetition.Id);
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    AvailableIceRinks.Clear();
                    SelectedIceRink = null;
                });
            }
        }

        /// <summary>
        /// The whole body, including the hub call, runs inside Dispatcher.Invoke&lt;Task&gt;.
        /// Invoke returns the lambda's task at its first await, and the outer await waits for it to
        /// finish. Because the await resumes on the dispatcher's context, AddRange also runs on the
        /// UI thread. The list stays empty while the request is in flight.
        /// </summary>
        private async Task ReloadCompetitionSettings()
        {
            await Application.Current.Dispatcher.Invoke<Task>(async () =>
            {
                CompetitionSettings.Clear();
                var response =
                    await _competitionHub.Invoke<GetCompetitionSettingsResponse>("GetCompetitionSettings",
                        new Request());
                CompetitionSettings.AddRange(response.Settings);
            });
        }

        /// <summary>
        /// Resets the tree to the first setting. The field is written instead of the setter, so the
        /// reload runs once and is awaited here. With no settings, the tree keeps its current
        /// competitions and only the rink options are cleared.
        /// </summary>
        private async Task ReloadCompetitionTree()
        {
            await ReloadCompetitionSettings();
            if (CompetitionSettings.Count > 0)
            {
                _selectedCompetitionSetting = CompetitionSettings.First();
                RaisePropertyChanged(nameof(SelectedCompetitionSetting));
                await ReloadCompetitions();
                var firstCompetition = _allEvents.FirstOrDefault();
                if (firstCompetition != null && firstCompetition.Id > 0)
                {
                    await LoadAvailableIceRinks(firstCompetition.Id);
                }
                else
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        AvailableIceRinks.Clear();
                        SelectedIceRink = null;
                    });
                }
            }
            else
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    AvailableIceRinks.Clear();
                    SelectedIceRink = null;
                });
            }
        }

        /// <summary>
        /// Matches by Id against the displayed Events, not _allEvents, so an item hidden by the
        /// rink filter is not found. The type checks run from competition to category to segment.
        /// Any other type, or null, returns null.
        /// </summary>
        private object SearchInCompetitionsForSameAs(object searchedItem)
        {
            if (searchedItem is CompetitionDto)
            {
                return Events.FirstOrDefault(eventDto => (searchedItem as CompetitionDto)?.Id == eventDto.Id);
            }

            var categories = Events.SelectMany(eventDto => eventDto.Categories);
            if (searchedItem is CategoryDto)
            {
                return categories.FirstOrDefault(category => (searchedItem as CategoryDto)?.Id == category.Id);
            }

            if (searchedItem is SegmentDto)
            {
                // Segments are matched as SegmentDto, so the SegmentTreeItemWrapper objects in the
                // tree are found by their Id.
                return categories.SelectMany(dto => dto.Segments)
                    .FirstOrDefault(segmentDto => (searchedItem as SegmentDto)?.Id == segmentDto.Id);
            }

            return null;
        }

        /// <summary>
        /// A segment with no RinkId never matches a specific rink, so it appears only when the
        /// filter is off or on "All".
        /// </summary>
        private static bool SegmentMatchesIceRinkFilter(SegmentDto segment, int selectedRinkId)
        {
            return segment.RinkId.HasValue && segment.RinkId.Value == selectedRinkId;
        }

        /// <summary>
        /// With a null context, the null-conditional access yields null for both values, and the
        /// main specifier falls back to All. The team specifier is only read when the main one is
        /// present; otherwise it keeps its earlier value.
        /// </summary>
        private void SetSelectableCategories(NavigationContext navigationContext)
        {
            var selector = navigationContext?.Parameters[NavigationParameterNames.CompetitionTreeSelectionSpecifierName];
            var selectorTeam =
                navigationContext?.Parameters[NavigationParameterNames.TeamCompetitionTreeSelectionSpecifierName];

            if (selector is CompetitionTreeSelectionSpecifier)
            {
                var s = (CompetitionTreeSelectionSpecifier) selector;
                SelectableCategories = s;

                if (selectorTeam is CompetitionTreeSelectionSpecifier)
                {
                    var st = (CompetitionTreeSelectionSpecifier) selectorTeam;
                    SelectableCategoriesTeam = st;
                }
            }
            else
            {
                SelectableCategories = CompetitionTreeSelectionSpecifier.All;
            }
        }

        /// <summary>
        /// Picks the item for the requested type; None or any other type gives null. A competition
        /// selection, or a segment selection with OnlyRefreshSelection, only moves the highlight:
        /// the field is written and the change raised, without updating the cache or publishing.
        /// Every other case goes through the setter. For example, a Category request publishes a
        /// new Category event, and a None request publishes None.
        /// </summary>
        private void SetSelectedItemFrom(SelectedCompetitionTreeItemChangedArgs selectedCompetitionTreeItemChangedArgs)
        {
            object newItem = null;
            switch (selectedCompetitionTreeItemChangedArgs.SelectedType)
            {
                case TreeViewSelectionTypes.Competition:
                    newItem = selectedCompetitionTreeItemChangedArgs.SelectedCompetition;
                    break;
                case TreeViewSelectionTypes.Category:
                    newItem = selectedCompetitionTreeItemChangedArgs.SelectedCategory;
                    break;
                case TreeViewSelectionTypes.Segment:
                    newItem = selectedCompetitionTreeItemChangedArgs.SelectedSegment;
                    break;
            }

            var segmentToRefreshSelection = selectedCompetitionTreeItemChangedArgs.OnlyRefreshSelection &&
                                            selectedCompetitionTreeItemChangedArgs.SelectedType ==
                                            TreeViewSelectionTypes
                                                .Segment &&
                                            selectedCompetitionTreeItemChangedArgs.SelectedSegment != null;
            var competitionToRefreshSelection = selectedCompetitionTreeItemChangedArgs.SelectedType ==
                                                TreeViewSelectionTypes
                                                    .Competition &&
                                                selectedCompetitionTreeItemChangedArgs.SelectedCompetition != null;

            if (segmentToRefreshSelection || competitionToRefreshSelection)
            {
                _selectedItem = SearchInCompetitionsForSameAs(newItem);
                RaisePropertyChanged(nameof(SelectedItem));
            }
            else
            {
                SelectedItem = SearchInCompetitionsForSameAs(newItem);
            }
        }

        /// <summary>
        /// A null segment, meaning no wrapper matched, is ignored. Otherwise both status fields are
        /// copied from the response onto the shared segment object.
        /// </summary>
        private static void SetStatus(ScheduleStatusResponse response, SegmentDto segmentDto)
        {
            if (segmentDto == null) return;
            segmentDto.ResultStatus = response.ResultStatus;
            segmentDto.SegmentStatus = response.Status;
        }
    }
}
