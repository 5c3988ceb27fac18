/*
 * Drives the time schedule screen for the competition picked in the competition tree. It loads
 * segment schedules and ceremonies over two hub proxies and shows the schedules grouped by day and
 * ordered by time. It saves or reloads them when the global Save or Cancel action arrives.
 * Navigating to the view subscribes to the tree selection and global action events and adds the
 * tree and action panels; navigating away undoes both. Each tree selection stores the competition
 * and reloads everything, with the schedule refresh started on a worker thread. Ceremony edits
 * turn edit mode on through the collection's dirty state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Competition.Properties;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Events.Ceremony;
using ServiceContracts.SignalR;
using ServiceContracts.TimeSchedule;

namespace MelbeVex.Ui.Competition.ViewModels.Schedule
{
    public class TimeScheduleMainViewModel : ListViewModelBase<SegmentScheduleWrapper>, INavigationAware
    {
        /// <summary>
        /// Schedule loading and saving go through this hub; ceremony calls go through _segmentHub.
        /// </summary>
        private readonly ServiceContracts.SignalR.IHubProxy _scheduleHub;
        private readonly ServiceContracts.SignalR.IHubProxy _segmentHub;
        private CompetitionDto _competition;
        private bool _hideOutputPanels;
        private ICollectionView _itemsView;
        /// <summary>
        /// Set by Calculate and read by the next save only. SaveItemToDatabase resets it as soon as
        /// the request is built.
        /// </summary>
        private bool _setNoTimesCalculatedFlag;
        private bool _showSessionColumn;
        /// <summary>
        /// Counts ceremony loads, so that results from an older load that is still running can be
        /// told apart and dropped.
        /// </summary>
        private int _ceremonyLoadVersion;

        public ICommand CalculateCommand { get; private set; }

        public DirtyObservableCollection<CeremonyWrapper> CeremonyItems { get; }

        public ICeremonyWrapperFactory CeremonyWrapperFactory { get; set; }

        public ICommand CommandAddCeremony { get; private set; }

        public ICommand CommandDeleteCeremony { get; private set; }

        public bool HideOutputPanels
        {
            get { return _hideOutputPanels; }

            set
            {
                _hideOutputPanels = value;
                RaisePropertyChanged(nameof(HideOutputPanels));
            }
        }

        /// <summary>
        /// Built on first access over Items. Example: entries on day 2 at 09:00, day 1 at 14:00 and
        /// day 1 at 08:00 show as a day 1 group (08:00, 14:00), then a day 2 group (09:00).
        /// </summary>
        public ICollectionView ItemsView
        {
            get
            {
                if (_itemsView != null)
                {
                    return _itemsView;
                }

                _itemsView = new ListCollectionView(Items);
                _itemsView.GroupDescriptions.Add(new PropertyGroupDescription("StartTime.Date"));
                _itemsView.SortDescriptions.Add(new SortDescription("StartTime.Date", ListSortDirection.Ascending));
                _itemsView.SortDescriptions.Add(new SortDescription("StartTime.TimeOfDay", ListSortDirection.Ascending));

                return _itemsView;
            }
        }

        public IRegionManager RegionManager { get; set; }

        public ISegmentScheduleWrapperFactory SegmentScheduleWrapperFactory { get; set; }

        private CeremonyWrapper _selectedCeremony;

        public CeremonyWrapper SelectedCeremony
        {
            get { return _selectedCeremony; }
            set 
            {
                _selectedCeremony = value;
                RaisePropertyChanged(nameof(SelectedCeremony));
            }
        }

        public bool ShowSessionColumn
        {
            get { return _showSessionColumn; }
            set
            {
                _showSessionColumn = value;
                RaisePropertyChanged(nameof(ShowSessionColumn));
            }
        }

        public IStatusBarHelper StatusBarHelper { get; set; }

        public TimeScheduleMainViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
        {
            _scheduleHub = factory.GetTimeScheduleHub();
            _segmentHub = factory.GetSegmentHub();
            // Announces the segment id whenever a non-null schedule item is selected. Clearing the
            // selection publishes nothing.
            PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName.Equals(nameof(SelectedItem)) && SelectedItem != null)
                    eventAggregator.GetEvent<TimeScheduleSelectionChangedEvent>().Publish(SelectedItem.SegmentId);
            };

            CeremonyItems = new DirtyObservableCollection<CeremonyWrapper>();
            // Edit mode follows the ceremony list: a dirty list turns it on, a clean one turns it
            // off.
            CeremonyItems.DirtyChanged += (sender, args) =>
            {
                if (CeremonyItems.IsDirty)
                    HandleEnableEditMode();
                else
                    HandleDisableEditMode();
            };

            CreateCommands();
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Mirrors OnNavigatedTo, so the handlers don't keep reacting to tree and global action
        /// events while another view is shown.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<TreeViewSelectionChangedEvent>()
                .Unsubscribe(HandleTreeViewSelectionChanged);

            EventAggregator.GetEvent<GlobalActionScheduleEvent>().Unsubscribe(HandleGlobalActionSwitch);

            NavigationHelper.RemoveCompetitionTree(RegionManager);

            NavigationHelper.RemoveGlobalActions(RegionManager);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Starts from empty lists; the data comes from the tree selection event that follows.
            CeremonyItems.Clear();
            Items.Clear();

            EventAggregator.GetEvent<TreeViewSelectionChangedEvent>()
                .Subscribe(HandleTreeViewSelectionChanged);

            EventAggregator.GetEvent<GlobalActionScheduleEvent>().Subscribe(HandleGlobalActionSwitch);

            RegionManager.RequestNavigate("GlobalActionsRegion", "ScheduleGlobalActionsView");
            // Both the normal and the team tree are asked to select down to segment level.
            var navigationParameters = new NavigationParameters
            {
                { NavigationParameterNames.CompetitionTreeSelectionSpecifierName, CompetitionTreeSelectionSpecifier.Segment },
                { NavigationParameterNames.TeamCompetitionTreeSelectionSpecifierName, CompetitionTreeSelectionSpecifier.Segment }
            };
            NavigationHelper.AddCompetitionTree(RegionManager, navigationParameters);
        }

        protected override void ChangeSelectedItemTo(SegmentScheduleWrapper item)
        {
            base.ChangeSelectedItemTo(item);
            // Keeps the collection view's current item on the selected item, so bound controls
            // show the same row.
            ItemsView.MoveCurrentTo(item);
        }

        protected override Task DeleteItemFromDatabase(SegmentScheduleWrapper toBeDeleted)
        {
            // Schedule entries can't be deleted from this view; any delete request throws.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Needs a non-null _competition; RefreshSchedule only starts a load when one is set. Each
        /// server schedule gets a fresh wrapper from the factory before it goes to addItem.
        /// </summary>
        protected override async void LoadItemsFromDb(Action<SegmentScheduleWrapper> addItem)
        {
            StatusBarHelper.ShowStatus(Resources.LoadingTimeScheduleIndicator);

            var request = new GetTimeScheduleForCompetitionRequest
            {
                CompetitionId = _competition.Id
            };
            var response = await _scheduleHub.Invoke<GetTimeScheduleForCompetitionResponse>("GetTimeScheduleForEvent", request);

            foreach (var scheduleItem in response.SegmentSchedules)
            {
                var newItem = SegmentScheduleWrapperFactory.Create();
                newItem.Initialize(scheduleItem);

                addItem(newItem);
            }

            StatusBarHelper.HideStatus();
        }

        /// <summary>
        /// Fetches the segment's schedule again and reinitializes the same wrapper in place, so
        /// references to it stay valid.
        /// </summary>
        protected override async Task<SegmentScheduleWrapper> RevertItem(SegmentScheduleWrapper item)
        {
            var request = new GetSegmentScheduleRequest
            {
                SegmentId = item.SegmentId
            };
            var response = await _scheduleHub.Invoke<GetSegmentScheduleResponse>("GetSegmentSchedule", request);
            item.Initialize(response.SegmentSchedule);

            return item;
        }

        protected override async Task<SegmentScheduleWrapper> SaveItemToDatabase(SegmentScheduleWrapper toBeSavedItem, bool updateOutputs = false)
        {
            // The wrapper's time entries are copied into a new list, so the request carries the
            // times as they stand now.
            toBeSavedItem.TimeEntries = new List<SaveTimeEntryDto>(toBeSavedItem.Item.Times);

            var request = new SaveSegmentScheduleRequest
            {
                SaveSegmentSchedule = toBeSavedItem,
                UpdateOutputs = updateOutputs,
                SetNoTimesCalculatedFlag = _setNoTimesCalculatedFlag
            };
            // Reset before the call, so only this one request carries the flag set by Calculate.
            _setNoTimesCalculatedFlag = false;

            var response = await _scheduleHub.Invoke<SaveSegmentScheduleResponse>("SaveSegmentSchedule", request);
            // The server's answer replaces the wrapper's values, so whatever the server changes on
            // save shows straight away.
            toBeSavedItem.Initialize(response.SegmentSchedule);

            return toBeSavedItem;
        }

        private void AddCeremony()
        {
            var newItemWrapper = CeremonyWrapperFactory.Create(new CeremonyDto());
            // A new ceremony belongs to the current competition; the add command is only enabled
            // when one is set.
            newItemWrapper.Item.CompetitionEventId = _competition.Id;

            // Start and end both begin at midnight on the first day of the current year until the
            // user edits them.
            newItemWrapper.StartDateTime = new DateTime(DateTime.Now.Year, 1, 1, 0, 0,0);
            newItemWrapper.EndDateTime = new DateTime(DateTime.Now.Year, 1, 1, 0, 0, 0);

            CeremonyItems.Add(newItemWrapper);
        }

        private void Calculate()
        {
            _setNoTimesCalculatedFlag = true;

            // Saves the current item with updateOutputs false and the calculation flag set. The
            // global Save action passes true instead.
            SaveCurrentItem(false);
        }

        private void CreateCommands()
        {
            CalculateCommand = new AutoCanExecuteCommand(Calculate);
            CommandAddCeremony = new AutoCanExecuteCommand(AddCeremony, () => _competition != null);
            CommandDeleteCeremony = new AutoCanExecuteCommand(DeleteCeremonyItem, () => SelectedCeremony != null);
        }

        private async void DeleteCeremonyItem()
        {
            // Removing the ceremony may raise DirtyChanged and turn edit mode on. If edit mode was
            // off before the delete, it is switched off again afterwards.
            var previousState = IsEditMode;

            var request = new DeleteCeremonyRequest
            {
                Id = SelectedCeremony.Item.Id
            };
            await _segmentHub.Invoke<Response>("DeleteCeremony", request);
            CeremonyItems.Remove(SelectedCeremony);

            if (!previousState)
                HandleDisableEditMode();
        }

        private void HandleGlobalActionSwitch(GlobalActionScheduleEventSwitch globalActionScheduleEventSwitch)
        {
            switch (globalActionScheduleEventSwitch)
            {
                // Save stores the selected schedule with output updates, then saves the dirty
                // ceremonies. Both calls are started without waiting for each other.
                case GlobalActionScheduleEventSwitch.Save:
                    EventAggregator.GetEvent<EditStatusChangedEvent>().Publish(false);
                    SaveCurrentItem(true);
                    SaveCeremonyItems();
                    break;

                case GlobalActionScheduleEventSwitch.Cancel:
                    EventAggregator.GetEvent<EditStatusChangedEvent>().Publish(false);
                    // Cancel discards edits by reloading schedules and ceremonies from the server.
                    LoadAll();
                    break;
            }
        }

        private void HandleTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            // The selected competition may be null; the load steps check for this and then only
            // clear the lists.
            _competition = args.SelectedCompetition;
            LoadAll();
        }

        private void LoadAll()
        {
            // The schedule refresh runs off the UI thread, then the ceremonies load, then the
            // selection is cleared.
            Task.Run(RefreshSchedule).ContinueWith(async (t) =>
            {
                await LoadCeremonyItems();
            }).ContinueWith((t) =>
            {
                SelectedItem = null;
            });
        }

        private async Task LoadCeremonyItems()
        {
            int loadVersion = 0;
            // Old wrappers are disposed and the list is cleared on the dispatcher, because the
            // collection is bound to the UI. The new version number is taken in the same step.
            Application.Current.Dispatcher.Invoke(() =>
            {
                foreach (CeremonyWrapper oldCeremony in CeremonyItems)
                    CeremonyWrapperFactory.Dispose(oldCeremony);

                CeremonyItems.Clear();
                loadVersion = ++_ceremonyLoadVersion;
            });

            // With no competition the list stays empty and the method returns before touching edit
            // mode.
            if (_competition == null)
                return;

            var request = new GetCeremoniesRequest
            {
                CompetitionEventIdentifier = _competition.Id
            };
            var response = await _segmentHub.Invoke<GetCeremonyResponse>("GetCeremonies", request);

            foreach (var ceremonyDto in response.Ceremonies)
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // Example: load A takes version 3, then load B clears the list and takes 4.
                    // A's ceremonies compare 3 with 4 and are dropped, so only B's ceremonies
                    // appear.
                    if (loadVersion == _ceremonyLoadVersion)
                        CeremonyItems.Add(CeremonyWrapperFactory.Create(ceremonyDto));
                });

            // Freshly loaded ceremonies are clean, so edit mode is switched off.
            HandleDisableEditMode();
        }

        /// <summary>
        /// Runs on a worker thread from LoadAll. That's why the clear and the item load are
        /// marshalled to the dispatcher.
        /// </summary>
        private void RefreshSchedule()
        {
            foreach (SegmentScheduleWrapper oldTimeEntry in Items)
                SegmentScheduleWrapperFactory.Dispose(oldTimeEntry);

            Application.Current.Dispatcher.Invoke(() =>
            {
                Items.Clear();
            });

            // The session column is shown only for multi-sport competitions, and hidden when no
            // competition is selected.
            ShowSessionColumn = _competition != null && _competition.IsMultiSportCompetition;

            if (_competition != null)
                Application.Current.Dispatcher.Invoke(GetAllItems);

            HandleDisableEditMode();
        }

         private async void SaveCeremonyItems()
        {
            // The dirty ceremonies are copied to a list first, so the selection does not depend on
            // the collection changing while the saves are awaited.
            var toBeUpdated = CeremonyItems.Where(c => c.IsDirty).ToList();
            foreach (var ceremonyItem in toBeUpdated)
            {
                var request = new SaveCeremonyRequest
                {
                    Ceremony = ceremonyItem.Item
                };

                // Ceremonies are saved one at a time, each awaited before the next starts.
                await _segmentHub.Invoke<SaveCeremonyResponse>("SaveCeremony", request);
            }

           // Reloading replaces the saved wrappers with fresh ones from the server, which clears
           // the dirty state.
           await LoadCeremonyItems();
        }
    }

    /// <summary>
    /// Declares no members of its own; it is a separate type derived from WarmupGroupDto.
    /// </summary>
    public class WarmupGroupNullDummy : WarmupGroupDto
    {
        
    }
}
