/*
 * Backs a view where a competitor's planned short and free elements, music titles, rhythms, and
 * element and music groups are edited and then saved through a hub proxy. An activation event
 * turns the listening to competitor-set and competitor-saved events on and off. SetCompetitor
 * takes default groups from the category type carried by the competitor-set event, asks the hub
 * for the stored groups, then asks for the planned elements, and refills the bound collections
 * from the reply. A DirtyChanged from any of the three collections, or any change to a music text,
 * sets IsDirty; IsDirty enables the save and cancel commands registered on the current competitor,
 * and refills and clears reset it. Changing a group selection reruns SetCompetitor with the same
 * competitor, and flags stop the reload from replacing the user's choice with defaults.
 */
namespace MelbeVex.Ui.People.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Input;
    using Castle.Core;

    using DevExpress.Mvvm;
    using DevExpress.Mvvm.Native;
    using DevExpress.Mvvm.POCO;

    using Infrastructure;
    using Infrastructure.BasicComponents;
    using static MelbeVex.Ui.Infrastructure.BasicComponents.EnumerationExtension;
    using Infrastructure.Common;
    using Infrastructure.Events;
    using Infrastructure.ViewModels;

    using Prism.Events;

    using ServiceContracts.Athletes;
    using ServiceContracts.Athletes.PerformanceDetails;
    using ServiceContracts.Events.Categories;
    using ServiceContracts.Settings;
    using ServiceContracts.SignalR;
    using ServiceContracts.SkatingScoreCalculation.Judges;

    /// <inheritdoc />
    public class PerformanceDetailsViewModel
        : BindableBase
        , ICompetitorViewModel
    {
        /// <summary>
        /// Used for the activation subscription made at construction and for the competitor events
        /// toggled in OnActivation. SetCompetitor also reads the category type through it.
        /// </summary>
        private readonly IEventAggregator _eventAggregator;

        /// <summary>
        /// Proxy on which GetGroups, GetPlannedElements and SavePlannedElements are invoked by
        /// name.
        /// </summary>
        private readonly IHubProxy _hub;

        /// <summary>
        /// Created in CreateCommands and handed to each competitor through RegisterCommands.
        /// UnregisterCommands takes it back when the competitor changes.
        /// </summary>
        private DevExpress.Mvvm.Native.IAsyncCommand _cancel;

        /// <summary>
        /// Category type read from the competitor-set event in SetCompetitor. It supplies the
        /// default groups, and it supplies the saved groups when the combo boxes are hidden.
        /// </summary>
        private CategoryTypeDto? _categoryTypeDto;

        private ICompetitor _competitor;

        /// <summary>
        /// Set by the group setters so the reload that follows keeps the user's pick instead of the
        /// category default or the server's first group. SetCompetitor clears this flag and its two
        /// siblings once its loads finish.
        /// </summary>
        private bool _elementGroupFreeChanged;

        private bool _elementGroupShortChanged;

        private bool _isDirty;

        private bool _musicGroupChanged;

        private DevExpress.Mvvm.Native.IAsyncCommand _save;

        private ElementGroupDto _selectedElementGroupFree;

        private ElementGroupDto _selectedElementGroupShort;

        private MusicGroupDto _selectedMusicGroup;

        private int _selectedTabIndex;

        private bool _showCombobox;

        private ListCollectionView _sortedRhythms;

        /// <summary>
        /// Tab to restore after an element group change reloads the data. The value -1 means none,
        /// and SetCompetitor sets it back to -1 after use.
        /// </summary>
        private int _tempTabIndex = -1;

        /// <inheritdoc />
        public PerformanceDetailsViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
        {
            _hub = factory.GetPerformanceDetailsHub();
            _eventAggregator = eventAggregator;
            // Activation is listened to from construction on; the competitor events are subscribed
            // only while the view is active.
            _eventAggregator.GetEvent<SubViewsActivateEvent>().Subscribe(OnActivation);

            PlannedElementsShort = new DirtyObservableCollection<PlannedElementWrapper>();
            PlannedElementsFree = new DirtyObservableCollection<PlannedElementWrapper>();
            Rhythms = new DirtyObservableCollection<RhythmWrapper>();
            ElementGroupsShort = new ObservableCollection<EnumerationMember>();
            ElementGroupsFree = new ObservableCollection<EnumerationMember>();
            MusicGroups = new ObservableCollection<EnumerationMember>();

            this.CreateCommands();

            // The handler ignores the event arguments, so any dirty change in a collection marks
            // the whole view dirty. Only ResetDirty clears it.
            this.PlannedElementsShort.DirtyChanged += (sender, args) => SetDirty(true);
            this.PlannedElementsFree.DirtyChanged += (sender, args) => SetDirty(true);
            this.Rhythms.DirtyChanged += (sender, args) => SetDirty(true);
        }

        /// <inheritdoc />
        [DoNotWire]
        public ICommand CommandSaveAndValidate { get; private set; }

        /// <inheritdoc />
        public ObservableCollection<EnumerationMember> ElementGroupsFree { get; set; }

        /// <inheritdoc />
        public ObservableCollection<EnumerationMember> ElementGroupsShort { get; set; }

        /// <inheritdoc />
        public IEventAggregator EventAggregator { get; set; }

        /// <inheritdoc />
        public bool IsDirty
        {
            get => _isDirty;

            set
            {
                // Raises change notification on every set, even when the value is unchanged.
                _isDirty = value; RaisePropertyChanged();
            }
        }

        /// <inheritdoc />
        public string MusicFree
        {
            get => GetProperty(() => this.MusicFree);

            set
            {
                // Every assignment marks the view dirty, including the ones made by refills and
                // Clear. Those methods therefore reset dirtiness afterwards.
                SetProperty(() => this.MusicFree, value); SetDirty(true);
            }
        }

        /// <inheritdoc />
        public ObservableCollection<EnumerationMember> MusicGroups { get; set; }

        /// <inheritdoc />
        public string MusicShort
        {
            get => GetProperty(() => this.MusicShort);

            set
            {
                // Same dirty marking as MusicFree.
                SetProperty(() => this.MusicShort, value); SetDirty(true);
            }
        }

        /// <inheritdoc />
        public DirtyObservableCollection<PlannedElementWrapper> PlannedElementsFree { get; }

        /// <inheritdoc />
        public DirtyObservableCollection<PlannedElementWrapper> PlannedElementsShort { get; }

        /// <inheritdoc />
        public DirtyObservableCollection<RhythmWrapper> Rhythms { get; }

        /// <inheritdoc />
        public IRhythmWrapperFactory RhythmWrapperFactory { get; set; }

        /// <inheritdoc />
        public ElementGroupDto SelectedElementGroupFree
        {
            get => _selectedElementGroupFree;

            set
            {
                _selectedElementGroupFree = value;
                this._elementGroupFreeChanged = true;
                // Remembers the current tab so the reload below does not jump back to the first
                // tab.
                _tempTabIndex = _selectedTabIndex;
                // Reloads groups and elements for the same competitor, and the flag set above
                // keeps this pick. SetCompetitor is async void, so the lines below may run before
                // the reload finishes.
                this.SetCompetitor(this._competitor);
                SetDirty(true);
                this.RaisePropertyChanged();
            }
        }

        /// <inheritdoc />
        public ElementGroupDto SelectedElementGroupShort
        {
            get => _selectedElementGroupShort;

            set
            {
                _selectedElementGroupShort = value;
                this._elementGroupShortChanged = true;
                _tempTabIndex = _selectedTabIndex;
                // Same tab-keeping reload as the free group setter.
                this.SetCompetitor(this._competitor);
                SetDirty(true);
                this.RaisePropertyChanged();
            }
        }

        /// <inheritdoc />
        public MusicGroupDto SelectedMusicGroup
        {
            get => _selectedMusicGroup;

            set
            {
                _selectedMusicGroup = value;
                this._musicGroupChanged = true;
                // Unlike the element group setters, this one stores no tab, so the view normally
                // returns to the first tab after the reload.
                this.SetCompetitor(this._competitor);
                SetDirty(true);
                this.RaisePropertyChanged();
            }
        }

        /// <inheritdoc />
        public PlannedElementWrapper SelectedPlannedElementFree { get; set; }

        /// <inheritdoc />
        public PlannedElementWrapper SelectedPlannedElementShort { get; set; }

        /// <inheritdoc />
        public int SelectedTabIndex
        {
            get => _selectedTabIndex;

            set
            {
                _selectedTabIndex = value;
                this.RaisePropertyChanged();
            }
        }

        /// <inheritdoc />
        public bool ShowCombobox
        {
            get => _showCombobox;

            set
            {
                this._showCombobox = value;
                this.RaisePropertyChanged();
            }
        }

        /// <inheritdoc />
        public bool ShowRhythmAndMusical => this._competitor?.Type == CompetitorType.Solo;

        /// <inheritdoc />
        public ListCollectionView SortedRhythms
        {
            get
            {
                // Built once on first read and then reused.
                if (this._sortedRhythms != null)
                {
                    return this._sortedRhythms;
                }

                // The list is in description order, but the view shows the order given by the
                // RhythmSorter set as CustomSort.
                var rhythms = Enum.GetValues(typeof(Rhythm)).Cast<Rhythm>().OrderBy(r => r.Description()).ToList();
                this._sortedRhythms = new ListCollectionView(rhythms) {CustomSort = new RhythmSorter()};

                return this._sortedRhythms;
            }
        }

        /// <inheritdoc />
        public bool EnableTransitionColumnFree =>
            this.SelectedElementGroupFree == ElementGroupDto.Free
            || this.PlannedElementsFree.Count(wrapper => wrapper.Transition?.Length > 0) > 0;

        /// <inheritdoc />
        public bool EnableTransitionColumnShort =>
            this.SelectedElementGroupShort == ElementGroupDto.SyncKick
            || this.PlannedElementsShort.Count(wrapper => wrapper.Transition?.Length > 0) > 0;

        /// <inheritdoc />
        public void Clear()
        {
            this.PlannedElementsFree.Clear();
            this.PlannedElementsShort.Clear();
            // Each rhythm wrapper goes back to the factory before the list is emptied.
            this.Rhythms.ForEach(w => RhythmWrapperFactory.Dispose(w));
            this.Rhythms.Clear();
            this.MusicFree = string.Empty;
            this.MusicShort = string.Empty;
            // Comes last because setting the music texts above marks the view dirty.
            this.ResetDirty();
        }

        /// <inheritdoc />
        public async void SetCompetitor(ICompetitor competitor)
        {
            // Moves the save and cancel commands from the previous competitor to the new one.
            // Either competitor may be null.
            _competitor?.UnregisterCommands(this._save, this._cancel);
            this._competitor = competitor;
            this._competitor?.RegisterCommands(this._save, this._cancel);

            // The category type is read from the event object itself, not from the competitor.
            _categoryTypeDto = _eventAggregator.GetEvent<CompetitorSetEvent>()?.CategoryTypeDto;

            // Defaults derived from the category type. They replace only selections the user has
            // not just changed.
            var musicGroup = this._categoryTypeDto.GetMusicGroupFromCategoryType();
            var elementGroupShort = this._categoryTypeDto.GetElementGroupShort();
            var elementGroupFree = this._categoryTypeDto.GetElementGroupFree();

            if (!_musicGroupChanged)
            {
                _selectedMusicGroup = musicGroup;
            }

            if (!_elementGroupShortChanged)
            {
                _selectedElementGroupShort = elementGroupShort;
            }

            if (!_elementGroupFreeChanged)
            {
                _selectedElementGroupFree = elementGroupFree;
            }

            // A null competitor also gives true, because null differs from Mix.
            this.ShowCombobox = competitor?.Type != CompetitorType.Mix;

            // A competitor without a positive id gets an empty view instead of a server load.
            if (competitor != null && competitor.CompetitorIdentifier.Id > 0)
            {
                this.FillGroups(competitor.Type);
                // Groups load first, so the planned-element request below carries the server's
                // groups.
                await this.GetGroups();
                await this.LoadPlannedElements();
            }
            else
            {
                this.Clear();
            }

            // The flags are cleared only after the awaited loads, so they hold for the whole
            // reload.
            _musicGroupChanged = false;
            _elementGroupShortChanged = false;
            _elementGroupFreeChanged = false;
            RaisePropertyChanged(nameof(ShowRhythmAndMusical));

            // Example: a free group change on tab 2 stored 2, so tab 2 is selected again. With -1
            // or 0 stored, the first tab is selected.
            SelectedTabIndex = _tempTabIndex > 0 ? _tempTabIndex : 0;
            _tempTabIndex = -1;
        }

        /// <inheritdoc />
        public async Task SavePlannedElements()
        {
            // Nothing is saved for a competitor without an id. SetCompetitorId saves again once an
            // id is assigned.
            if (this._competitor.CompetitorIdentifier.Id == 0)
            {
                return;
            }

            var request = new SavePerformanceDetailsRequest
            {
                GroupShort = _showCombobox ? this.SelectedElementGroupShort : this._categoryTypeDto.GetElementGroupShort(),
                GroupFree = _showCombobox ? this.SelectedElementGroupFree : this._categoryTypeDto.GetElementGroupFree(),
                GroupMusic = _showCombobox ? this.SelectedMusicGroup : this._categoryTypeDto.GetMusicGroupFromCategoryType(),
                PlannedElementsShort = this.PlannedElementsShort.Select(
                    element =>
                        {
                            // The selected group is written into each item before it is sent.
                            element.Item.ElementGroup = this.SelectedElementGroupShort;
                            return element.Item;
                        }
                    ).ToArray(),
                PlannedElementsFree = this.PlannedElementsFree.Select(
                    element =>
                        {
                            element.Item.ElementGroup = this.SelectedElementGroupFree;
                            return element.Item;
                        }
                    ).ToArray(),
                Rhythms = this.Rhythms.Select(w => w.Item).ToList(),
                Identifier = this._competitor.CompetitorIdentifier.Id,
                CompetitorType = this._competitor.Type,
                MusicFree = this.MusicFree,
                MusicShort = this.MusicShort
            };

            // The server's reply replaces the planned elements, music texts and groups, and it
            // clears dirtiness. Rhythms are not refilled here.
            var response = await _hub.Invoke<GetPerformanceDetailsResponse>("SavePlannedElements", request);
            this.RefillPlannedElements(response);
        }

        private async Task CancelPlannedElements()
        {
            // The flags must be cleared first, because LoadPlannedElements returns without loading
            // while either collection is dirty.
            this.PlannedElementsFree.ResetDirty();
            this.PlannedElementsShort.ResetDirty();
            await this.LoadPlannedElements();
        }

        private void CreateCommands()
        {
            // Both commands can run only while IsDirty is true.
            _save = new AsyncCommand(SavePlannedElements, () => IsDirty);
            _cancel = new AsyncCommand(CancelPlannedElements, () => IsDirty);
            // Unlike the save command, this one is not gated by IsDirty.
            this.CommandSaveAndValidate = new DelegateCommand(this.SaveAndValidate);
        }

        private void FillGroups(CompetitorType competitorType)
        {
            this.ElementGroupsShort.Clear();
            this.ElementGroupsFree.Clear();
            this.MusicGroups.Clear();

            // None is always the first entry of each list.
            this.ElementGroupsShort.Add(GetEnumWrapper(ElementGroupDto.None));
            this.ElementGroupsFree.Add(GetEnumWrapper(ElementGroupDto.None));
            this.MusicGroups.Add(GetEnumWrapper(MusicGroupDto.None));

            // The groups of the category types this kind of competitor skates in; teams offer only
            // None, their groups come from the category or from the server.
            CategoryTypeDto?[] categoryTypes = competitorType switch
            {
                CompetitorType.Person => [CategoryTypeDto.Men, CategoryTypeDto.SoloIceDance],
                CompetitorType.Couple => [CategoryTypeDto.Pairs, CategoryTypeDto.IceDance],
                CompetitorType.SynchronizedTeam => [CategoryTypeDto.SynchronizedSkating],
                _ => []
            };
            // Example: a couple gets None, then the Pairs groups, then the IceDance groups in each
            // list. Mix and any other type get only None.
            foreach (var categoryType in categoryTypes)
            {
                this.ElementGroupsShort.Add(GetEnumWrapper(categoryType.GetElementGroupShort()));
                this.ElementGroupsFree.Add(GetEnumWrapper(categoryType.GetElementGroupFree()));
                this.MusicGroups.Add(GetEnumWrapper(categoryType.GetMusicGroupFromCategoryType()));
            }
        }

        /// <summary>
        /// Wraps a value with its enum name as Key and its Description() text, for use in the bound
        /// group lists.
        /// </summary>
        private static EnumerationMember GetEnumWrapper(MusicGroupDto enumValue)
        {
            return new EnumerationMember
            {
                Value = enumValue,
                IntValue = (int) enumValue,
                Key = Enum.GetName(typeof(MusicGroupDto), enumValue),
                Description = enumValue.Description()
            };
        }

        /// <summary>
        /// Same wrapping for element groups.
        /// </summary>
        private static EnumerationMember GetEnumWrapper(ElementGroupDto enumValue)
        {
            return new EnumerationMember
            {
                Value = enumValue,
                IntValue = (int) enumValue,
                Key = Enum.GetName(typeof(ElementGroupDto), enumValue),
                Description = enumValue.Description()
            };
        }

        private async Task GetGroups()
        {
            if (this._competitor == null || this._competitor.CompetitorIdentifier.Id == 0)
            {
                return;
            }

            var requestGroups = new GetElementGroupsRequest
            {
                Identifier = this._competitor.CompetitorIdentifier.Id,
                CompetitorType = this._competitor.Type
            };

            // Only the first group of each list is used, and only when the user has not just
            // picked one. The fields are written directly, so no change notification and no dirty
            // flag result.
            var response = await _hub.Invoke<GetElementGroupsResponse>("GetGroups", requestGroups);

            if (response.ElementGroupsShort.Count > 0 && !this._elementGroupShortChanged)
            {
                this._selectedElementGroupShort = response.ElementGroupsShort[0];
            }

            if (response.ElementGroupsFree.Count > 0 && !this._elementGroupFreeChanged)
            {
                this._selectedElementGroupFree = response.ElementGroupsFree[0];
            }

            if (response.MusicGroups.Count > 0 && !this._musicGroupChanged)
            {
                this._selectedMusicGroup = response.MusicGroups[0];
            }
        }

        private async Task LoadPlannedElements()
        {
            // Loading is skipped while unsaved planned-element edits exist, so a reload never
            // overwrites them. Pending rhythm edits do not block it.
            if (this._competitor == null
                || this._competitor.CompetitorIdentifier.Id == 0
                || this.PlannedElementsShort.IsDirty
                || this.PlannedElementsFree.IsDirty)
            {
                return;
            }

            var request = new GetPerformanceDetailsRequest
            {
                Identifier = this._competitor.CompetitorIdentifier.Id,
                CompetitorType = this._competitor.Type,
                GroupMusic = this.SelectedMusicGroup,
                GroupShort = this.SelectedElementGroupShort,
                GroupFree = this.SelectedElementGroupFree
            };

            // Elements and rhythms both come from this one response.
            var response = await _hub.Invoke<GetPerformanceDetailsResponse>("GetPlannedElements", request);
            this.RefillPlannedElements(response);
            this.RefillRhythms(response);
        }

        private void OnActivation(bool isActive)
        {
            // The work runs on the application dispatcher, where the bound collections are
            // changed.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // The view is emptied on both activation and deactivation.
                this.Clear();

                if (isActive)
                {
                    this._eventAggregator.GetEvent<CompetitorSetEvent>().Subscribe(this.SetCompetitor);
                    this._eventAggregator.GetEvent<CompetitorSavedEvent>().Subscribe(this.SetCompetitorId);
                }
                else
                {
                    this._eventAggregator.GetEvent<CompetitorSetEvent>().Unsubscribe(this.SetCompetitor);
                    this._eventAggregator.GetEvent<CompetitorSavedEvent>().Unsubscribe(this.SetCompetitorId);
                    // Drops the competitor, which unregisters the commands and clears the view.
                    this.SetCompetitor(null);
                }
            });
        }

        private void RefillPlannedElements(GetPerformanceDetailsResponse response)
        {
            // Both lists are rebuilt from scratch. Each item is stamped with the currently
            // selected group before it is wrapped.
            this.PlannedElementsShort?.Clear();

            if (response.PlannedElementsShort != null)
            {
                foreach (var plannedElement in response.PlannedElementsShort)
                {
                    plannedElement.ElementGroup = this.SelectedElementGroupShort;
                    this.PlannedElementsShort?.Add(new PlannedElementWrapper(plannedElement));
                }
            }

            this.PlannedElementsFree?.Clear();

            if (response.PlannedElementsFree != null)
            {
                foreach (var plannedElement in response.PlannedElementsFree)
                {
                    plannedElement.ElementGroup = this.SelectedElementGroupFree;
                    this.PlannedElementsFree?.Add(new PlannedElementWrapper(plannedElement));
                }
            }

            // These setters mark the view dirty, which the ResetDirty at the end undoes.
            this.MusicFree = response.MusicFree;
            this.MusicShort = response.MusicShort;

            // The response's groups replace the selections only after the items have been stamped.
            // The fields are written directly, with no change notification.
            this._selectedElementGroupShort = response.GroupShort;
            this._selectedElementGroupFree = response.GroupFree;
            this._selectedMusicGroup = response.GroupMusic;

            this.ResetDirty();
        }

        /// <summary>
        /// Disposes the old wrappers through the factory, then creates one wrapper per rhythm in
        /// the given object.
        /// </summary>
        private void RefillRhythms(SavePerformanceDetailsRequest request)
        {
            this.Rhythms.ForEach(w => RhythmWrapperFactory.Dispose(w));
            this.Rhythms?.Clear();

            if (request.Rhythms != null)
            {
                foreach (var rhythmDto in request.Rhythms)
                {
                    this.Rhythms?.Add(this.RhythmWrapperFactory.Create(rhythmDto));
                }
            }

            // This also resets the planned-element collections, not only the rhythms.
            this.ResetDirty();
        }

        /// <summary>
        /// The collections are reset first and the overall flag last. Any DirtyChanged raised by
        /// the collection resets therefore cannot leave IsDirty set.
        /// </summary>
        private void ResetDirty()
        {
            this.PlannedElementsShort.ResetDirty();
            this.PlannedElementsFree.ResetDirty();
            this.Rhythms.ResetDirty();
            this.SetDirty(false);
        }

        private async void SaveAndValidate()
        {
            // Runs the same save as the save command, without the IsDirty check.
            await this.SavePlannedElements();
        }

        private void SetCompetitorId(CompetitorSavedEventArgs args)
        {
            // Writes the newly assigned id into the current competitor's identifier. This lets
            // SavePlannedElements pass its id check.
            this._competitor.CompetitorIdentifier.Id = args.CompetitorId;

            // Saves the pending details only when there are unsaved edits.
            if (_save.CanExecute(null))
            {
                _save.Execute(null);
            }
        }

        private void SetDirty(bool value)
        {
            // The single place where the overall dirty flag is written, apart from the IsDirty
            // setter itself.
            this.IsDirty = value;
        }
    }
}
