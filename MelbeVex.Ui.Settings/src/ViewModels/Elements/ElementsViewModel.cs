/*
 * Drives the element settings screen: it loads the elements of the selected group from the
 * settings hub in pages, wraps each one for a dirty-tracked grid, and shows the group's element
 * checksum in Header. While the view is navigated to, it listens for global actions (new, save,
 * delete, cancel, calculate, XML and PDF import) and for element type changes, and it stops
 * listening when navigated away. Changing SelectedElementGroup, cancelling and finishing an import
 * all go through ReloadElements, which refreshes the checksum before paging the elements in. The
 * grid's dirty state and whether rows are selected for deletion are published back through the
 * event aggregator.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Config;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Settings.Views.Elements;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using MelbeVex.Ui.Settings.Properties;

namespace MelbeVex.Ui.Settings.ViewModels.Elements
{
    public class ElementsViewModel : ViewModelBase, INavigationAware
    {
        private readonly IConfigurationWrapper _configurationWrapper;
        private readonly IHubProxy _settingsHub;
        /// <summary>
        /// Maps each element type to its groups. LoadItemsFromDb replaces it from every page, and
        /// SetElementGroups indexes into it, so it must hold the requested type when the group list
        /// is built.
        /// </summary>
        private IDictionary<ElementTypeDto, IList<ElementGroupDto>> _elementGroups;
        /// <summary>
        /// Generation counter for LoadItemsFromDb. Each load takes the next value and compares it
        /// after every await. For example, load 1 is waiting for a page when the group changes and
        /// load 2 starts; load 1 then sees 1 != 2 and quits without adding rows.
        /// </summary>
        private int _loadCount;
        private string _header;
        private DifficultyCombinationWrapper _selectedDifficultyCombination;
        private ElementGroupDto _selectedElementGroup;
        private ElementWrapper _selectedItem;
        private bool _showDifficultyCombination;

        public ICommand AddDifficultyCombinationItem { get; private set; }

        /// <summary>
        /// SendViaHttpPost reads the configured server address through this property and the
        /// current connection through the constructor's field.
        /// </summary>
        public IConfigurationWrapper ConfigurationWrapper { get; set; }

        public IDifficultyCombinationWrapperFactory DifficultyCombinationWrapperFactory { get; set; }

        public ObservableCollection<ElementGroupWrapper> ElementGroups { get; }

        public IElementWrapperFactory ElementWrapperFactory { get; set; }

        public IEventAggregator EventAggregator { get; set; }

        public string Header
        {
            get { return this._header; }
            private set
            {
                this._header = value;
                this.RaisePropertyChanged();
            }
        }

        public bool IsNew { get; set; }

        public DirtyObservableCollection<ElementWrapper> Items { get; }

        /// <summary>
        /// Resolved through the DevExpress service lookup on each access, so the filter and the
        /// chosen file belong to whichever dialog service the view supplies.
        /// </summary>
        public IOpenFileDialogService OpenFileDialogService => this.GetService<IOpenFileDialogService>();

        public IPrismMessageBox PrismMessageBox { get; set; }

        public IRegionManager RegionManager { get; set; }

        public ICommand RemoveDifficultyCombinationItem { get; private set; }

        public DifficultyCombinationWrapper SelectedDifficultyCombination
        {
            get { return this._selectedDifficultyCombination; }
            set
            {
                this._selectedDifficultyCombination = value;
                this.RaisePropertyChanged();
            }
        }

        /// <summary>
        ///     Group of which element should be displayed in grid
        /// </summary>
        public ElementGroupDto SelectedElementGroup
        {
            get { return this._selectedElementGroup; }
            set
            {
                this._selectedElementGroup = value;
                this.RaisePropertyChanged();
                // Difficulty combinations are shown only for the synchronized skating groups.
                this.ShowDifficultyCombination = SelectedElementGroup == ElementGroupDto.SynchronizedSkatingFreeSkating || SelectedElementGroup == ElementGroupDto.SynchronizedSkatingShortProgram;
                // Every assignment reloads the grid, even when the same group is set again.
                this.ReloadElements();
            }
        }

        public ElementWrapper SelectedItem
        {
            get { return this._selectedItem; }
            set
            {
                this._selectedItem = value;
                RaisePropertyChanged();
            }
        }

        public bool ShowDifficultyCombination
        {
            get { return this._showDifficultyCombination; }
            set
            {
                this._showDifficultyCombination = value;
                this.RaisePropertyChanged();
            }
        }

        public IStatusBarHelper StatusBarHelper { get; set; }

        /// <summary>
        /// The rows most recently reported by the grid. When any are present, deletion uses these
        /// instead of SelectedItem.
        /// </summary>
        private readonly List<ElementWrapper> _selectedElements = new List<ElementWrapper>();

        public ElementsViewModel(IServiceFactory factory, IConfigurationWrapper configurationWrapper)
        {
            this._settingsHub = factory.GetSettingsHub();
            this._configurationWrapper = configurationWrapper;
            this.Items = new DirtyObservableCollection<ElementWrapper>();
            this.ElementGroups = new ObservableCollection<ElementGroupWrapper>();
            // The header starts without a checksum; GetElementChecksum adds one once the hub
            // answers.
            this.Header = GetHeader();

            this.Items.DirtyChanged += OnItemsDirtyChanged;
            // The backing field is set directly so that no reload starts in the constructor,
            // before EventAggregator and the other properties are injected; loading begins in
            // OnNavigatedTo.
            this._selectedElementGroup = ElementGroupDto.Singles;
            this.CreateCommands();
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets Prism reuse this instance whenever the view is navigated to.
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            this.EventAggregator.GetEvent<GlobalActionsSettings>().Unsubscribe(this.HandleGlobalActions);
            this.EventAggregator.GetEvent<ElementTypeChangedEvent>().Unsubscribe(this.HandleElementTypeChanged);
            // Publishing false disables the delete action for whatever view is shown next.
            this.RaiseElementsDeletionAvailability(false);
            NavigationHelper.RemoveGlobalActions(this.RegionManager);
            this.IsNew = false;
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            this.IsNew = false;
            this.RegionManager.RequestNavigate("GlobalActionsRegion", "ElementsGlobalActionsView");
            this.RegionManager.RegisterViewWithRegion("SettingsPropertyRegion", typeof(ElementsPropertiesView));
            // ReloadElements is async void, so the subscriptions below are made as soon as it
            // starts, not after the elements have loaded.
            this.ReloadElements();

            this.EventAggregator.GetEvent<GlobalActionsSettings>().Subscribe(this.HandleGlobalActions);
            this.EventAggregator.GetEvent<ElementTypeChangedEvent>().Subscribe(this.HandleElementTypeChanged);
        }

        /// <summary>
        /// Stores the rows selected in the grid and publishes whether deletion is available
        /// </summary>
        /// <param name="selected">List of selected rows in grid</param>
        public void UpdateElementsGridSelection(IReadOnlyList<ElementWrapper> selected)
        {
            // Clear the list of selected items every time grid selection changes
            _selectedElements.Clear();

            if (selected != null && selected.Count > 0)
            {
                // Null rows are dropped, so a selection holding only nulls counts as empty and
                // disables deletion.
                _selectedElements.AddRange(selected.Where(e => e != null));
            }

            RaiseElementsDeletionAvailability(_selectedElements.Count > 0);
        }

        protected Task DeleteItemFromDatabase(ElementDto toBeDeleted)
        {
            return this._settingsHub.Invoke<Response>("DeleteElement", new DeleteElementRequest { Identifier = toBeDeleted });
        }

        /// <summary>
        /// Pages through the group 20 elements at a time until the server returns an empty page;
        /// each page also replaces the group map, so SetElementGroups sees the last one. A load
        /// that a newer one has replaced stops without adding its pages.
        /// </summary>
        protected async Task LoadItemsFromDb()
        {
            // Items is cleared again here because a stale load may have added rows after
            // ReloadElements cleared the grid.
            this.Items.Clear();

            var load = ++this._loadCount;
            var startIndex = 0;
            GetElementsResponse response;

            do
            {
                // Pages of 20 are requested until one comes back empty. With 45 elements the calls
                // use StartIndex 0, 20, 40 and 60 and return 20, 20, 5 and 0 elements, so four
                // calls are made.
                response = await this._settingsHub.Invoke<GetElementsResponse>("GetElements", new GetElementsRequest {Count = 20, StartIndex = startIndex, Group = SelectedElementGroup});
                // A newer load has started since this request was sent, so this load adds nothing
                // and leaves the group list to the newer one.
                if (load != this._loadCount)
                {
                    return;
                }

                this._elementGroups = response.ElementGroups;
                foreach (var element in response.Elements)
                {
                    this.AddItem(element);
                }
                startIndex += 20;

            } while (response.Elements.Count > 0);

            // The group list is built from the type of the selected group, using the map from the
            // last page.
            this.SetElementGroups();
        }

        protected async Task<ElementDto> RevertItem(ElementDto item)
        {
            // The element is looked up by the Id of the current SelectedItem. The result is the
            // first element returned, or null if the server returns none.
            var result = await this._settingsHub.Invoke<GetElementsResponse>("GetElements", new GetElementsRequest {ElementIdentifier = new Identifier {Id = this.SelectedItem.Item.Id}});
            return result.Elements.FirstOrDefault();
        }

        protected async Task<ElementDto> SaveItemToDatabase(ElementWrapper item)
        {
            var request = new SaveElementRequest {Element = item.Item};
            var answer = await this._settingsHub.Invoke<SaveElementResponse>("SaveElement", request);
            // The wrapper takes the server's saved copy, so any values the server set show up in
            // the grid.
            item.Reinitialize(answer.Saved);

            return answer.Saved;
        }

        private void AddItem(ElementDto elementDto)
        {
            // Invoke is synchronous, so rows are added on the UI thread and in the order in which
            // the hub returned them.
            Application.Current.Dispatcher.Invoke(() => { this.Items.Add(this.ElementWrapperFactory.Create(elementDto)); });
        }

        private async Task CalculateElementScaleOfValue()
        {
            if (this.SelectedItem == null)
            {
                return;
            }

            var request = new ElementScaleOfValueRequest {ElementIdentifier = this.SelectedItem.Item};
            var response = await this._settingsHub.Invoke<ElementScaleOfValueResponse>("GetElementScaleOfValue", request);
            // The recalculated element replaces the wrapper's contents on the UI thread.
            Application.Current.Dispatcher.Invoke(() => { this.SelectedItem.Reinitialize(response.Updated); });
        }

        private void CreateCommands()
        {
            // Adding needs a selected element in a synchronized skating group; removing needs a
            // selected combination.
            this.AddDifficultyCombinationItem = new DelegateCommand(
                this.OnAddDifficultyCombinationItem,
                () => this.ShowDifficultyCombination && this.SelectedItem != null);
            this.RemoveDifficultyCombinationItem = new DelegateCommand(
                this.OnRemoveDifficultyCombinationItem,
                () => this.SelectedDifficultyCombination != null);
        }

        private void DeleteItem()
        {
            var toBeDeleted = GetElementsToDelete();

            // With nothing selected, the user is not asked to confirm and nothing is deleted.
            if (toBeDeleted.Count == 0) { return; }

            var capturedTargets = toBeDeleted;

            // The deletion runs only if the user confirms the dialog.
            this.PrismMessageBox.AskUserConfirmation(Infrastructure.Properties.Properties.Warning, Infrastructure.Properties.Properties.DeleteItemWarning,
                () => { ExecuteConfirmedElementDeletion(capturedTargets); });
        }

        /// <summary>
        /// The elements are deleted on the server one at a time, the checksum header is refreshed,
        /// and only then are the rows removed from the grid.
        /// </summary>
        private async void ExecuteConfirmedElementDeletion(List<ElementWrapper> targets)
        {
            // Delete all elements from db
            foreach (var target in targets)
            {
                await DeleteItemFromDatabase(target.Item);
            }

            await GetElementChecksum();

            // Delete all elements from Items to refresh the view
            foreach (var target in targets)
            {
                this.Items.Remove(target);
            }

            // Select the first element from the grid
            if (SelectedItem == null || !Items.Contains(SelectedItem))
            {
                SelectedItem = this.Items.FirstOrDefault();
            }

            // Resetting after the removals keeps the deletion from showing as a pending edit.
            this.Items.ResetDirty();
        }

        private async Task GetElementChecksum()
        {
            var result = await this._settingsHub.Invoke<GetElementChecksumResponse>("GetElementChecksum", new GetElementChecksumRequest { Group = SelectedElementGroup });

            // Header shows the checksum of the selected group, or just the plain title when the
            // checksum is null or empty.
            this.Header = GetHeader(result.Checksum);
        }

        private List<ElementWrapper> GetElementsToDelete()
        {
            if (_selectedElements.Count > 0)
            {
                // The grid selection wins over SelectedItem, and Distinct keeps a row that was
                // reported twice from being deleted twice.
                return _selectedElements.Where(w => w != null).Distinct().ToList();
            }

            if (this.SelectedItem == null)
            {
                return new List<ElementWrapper>();
            }

            return new List<ElementWrapper> { this.SelectedItem };
        }

        /// <summary>
        /// Maps a group to its element type; None and unknown groups fall back to SinglesPairs.
        /// </summary>
        private static ElementTypeDto GetElementTypeFrom(ElementGroupDto group)
        {
            switch (@group)
            {
                case ElementGroupDto.Singles:
                case ElementGroupDto.Pairs:
                case ElementGroupDto.AllSinglesPairs:
                    return ElementTypeDto.SinglesPairs;

                case ElementGroupDto.PatternDanceWithKeyPoint:
                case ElementGroupDto.PatternDanceWithoutKeyPoint:
                case ElementGroupDto.RhythmDance:
                case ElementGroupDto.FreeDance:
                case ElementGroupDto.AllIceDance:
                    return ElementTypeDto.IceDance;

                case ElementGroupDto.SynchronizedSkatingShortProgram:
                case ElementGroupDto.SynchronizedSkatingFreeSkating:
                case ElementGroupDto.AllSynchronizedSkating:
                    return ElementTypeDto.SynchronizedSkating;

                case ElementGroupDto.SoloPatternDanceWithKeyPoint:
                case ElementGroupDto.SoloPatternDanceWithoutKeyPoint:
                case ElementGroupDto.SoloRhythmDance:
                case ElementGroupDto.SoloFreeDance:
                case ElementGroupDto.AllSoloIceDance:
                    return ElementTypeDto.SoloIceDance;

                case ElementGroupDto.None:
                default:
                    return ElementTypeDto.SinglesPairs;
            }
        }

        private static string GetHeader(string checksum = "")
        {
            if (!String.IsNullOrEmpty(checksum))
            {
                // For a checksum X the header reads as the Elements resource text followed by " -
                // Element checksum {X}".
                return Properties.Resources.Elements + " - Element checksum {" +  checksum + "}";
            }

            return Properties.Resources.Elements;
        }

        private async Task GetScaleOfValue()
        {
            await CalculateElementScaleOfValue();
        }

        private void HandleElementTypeChanged()
        {
            // The group list follows the selected element's type; a null type leaves only the None
            // entry.
            this.SetElementGroups(this.SelectedItem.Type);
        }

        private async void HandleGlobalActions(ActionType actionType)
        {
            switch (actionType)
            {
                case ActionType.ImportXml:
                    this.ImportXml();
                    break;
                case ActionType.ImportPdf:
                    this.ImportPdf();
                    break;
                case ActionType.Save:
                    // IsNew is cleared before the save so that later actions treat the rows as
                    // existing ones.
                    this.IsNew = false;
                    await this.SaveDirtyItems();
                    break;
                case ActionType.New:
                {
                    this.IsNew = true;

                    // Need to get skating element types
                    var elementTypesResponse = await this._settingsHub.Invoke<GetSkatingElementTypesResponse>("GetSkatingElementTypes", new GetSkatingElementTypesRequest
                    {
                        ElementGroupDto = _selectedElementGroup
                    });

                    var elementTypeDto = GetElementTypeFrom(this._selectedElementGroup);

                    // The new element exists only in the grid until Save sends it to the server.
                    var item = this.ElementWrapperFactory.Create(new ElementDto
                    {
                        Type = elementTypeDto,
                        Group = this._selectedElementGroup,
                        Abbreviation = string.Empty,
                        SkatingElementTypes = elementTypesResponse.SkatingElementTypeDto
                    });

                    this.Items.Add(item);
                    this.SelectedItem = item;
                    break;
                }
                case ActionType.Delete:
                    this.IsNew = false;
                    this.DeleteItem();
                    break;
                case ActionType.Cancel:
                    this.IsNew = false;
                    this.ReloadElements();
                    break;
                case ActionType.Calculate:
                    if (this.IsNew)
                    {
                        // A new element is saved first, so the scale-of-value request carries the
                        // copy returned by the server. That request is started from a continuation
                        // after the save.
                        await this.SaveDirtyItems().ContinueWith(async task => { await this.GetScaleOfValue(); });
                    }
                    else
                    {
                        await this.GetScaleOfValue();
                    }
                    break;
                // Viewing exceptions changes nothing here and leaves IsNew as it was.
                case ActionType.ViewExceptions:
                    break;
                default:
                    this.IsNew = false;
                    break;
            }
        }

        private async void ImportPdf()
        {
            this.OpenFileDialogService.Filter = "PDF|*.pdf";
            if (!this.OpenFileDialogService.ShowDialog())
            {
                return;
            }

            // The status stays up with an indeterminate progress bar until the import ends.
            this.StatusBarHelper.ShowStatus("Importing...", StatusBarDuration.Keep, ProgressBarAppearance.Indeterminate);
            byte[] pdf;
            try
            {
                pdf = File.ReadAllBytes(this.OpenFileDialogService.File.GetFullName());
            }
            catch (Exception e)
            {
                this.StatusBarHelper.ShowStatus("Import Error.", StatusBarDuration.Deferred, ProgressBarAppearance.Hidden);
                this.PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Error, e.Message);
                return;
            }

            // The PDF is sent over plain HTTP rather than the hub; the status and reload wait for
            // the upload to finish, and a failed or timed-out upload is reported here.
            var task = SendViaHttpPost(pdf);

            // The continuation runs on the captured synchronization context, so the status bar,
            // the message box and the reload are reached on the UI thread. The grid is reloaded
            // whether the upload succeeded or not.
            await task.ContinueWith(
                oldTask =>
                {
                    if (oldTask.Status == TaskStatus.RanToCompletion)
                    {
                        this.StatusBarHelper.ShowStatus("Import done.", StatusBarDuration.Deferred, ProgressBarAppearance.Hidden);

                        this.PrismMessageBox.ShowUserNotification(Properties.Resources.Information, Properties.Resources.UploadedPdf);
                    }
                    else
                    {
                        this.StatusBarHelper.ShowStatus("Import Error.", StatusBarDuration.Deferred, ProgressBarAppearance.Hidden);
                        this.PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Error,
                            oldTask.Exception?.GetBaseException().Message ?? "The upload timed out.");
                    }
                    this.ReloadElements();
                }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private async void ImportXml()
        {
            this.OpenFileDialogService.Filter = "XML|*.xml";
            if (!this.OpenFileDialogService.ShowDialog())
            {
                return;
            }

            this.StatusBarHelper.ShowStatus("Importing...", StatusBarDuration.Keep, ProgressBarAppearance.Indeterminate);

            ImportScaleOfValuesResponse result;
            try
            {
                var xmlAsString = File.ReadAllText(this.OpenFileDialogService.File.GetFullName());
                var request = new ImportFromXmlRequest { ImportXml = xmlAsString };
                result = await this._settingsHub.Invoke<ImportScaleOfValuesResponse>("ImportScaleOfValuesFromXml", request);
            }
            catch (Exception e)
            {
                // An unreadable file or a failed hub call is shown here instead of escaping.
                this.StatusBarHelper.ShowStatus("Import Error.", StatusBarDuration.Deferred, ProgressBarAppearance.Hidden);
                this.PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Error, e.Message);
                return;
            }

            // With errors, the error message comes first and is followed by the counts of what was
            // still imported.
            if (result.HasErrors)
            {
                this.StatusBarHelper.ShowStatus("Import Error.", StatusBarDuration.Deferred, ProgressBarAppearance.Hidden);
                this.PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Error, result.ErrorMessage);
                ShowElementImportedInfo(result);
            }
            else
            {
                this.StatusBarHelper.ShowStatus("Import done.", StatusBarDuration.Deferred, ProgressBarAppearance.Hidden);
                ShowElementImportedInfo(result);
                this.PrismMessageBox.ShowUserNotification(Properties.Resources.Information, Properties.Resources.UploadedXml);
            }

            // The grid is reloaded after both outcomes so that it shows the imported scale of
            // values.
            this.ReloadElements();
        }

        private void OnAddDifficultyCombinationItem()
        {
            // An empty combination is added to the selected element; the command's CanExecute
            // requires a selected element.
            this.SelectedItem.DifficultyCombination.Add(this.DifficultyCombinationWrapperFactory.Create(new DifficultyCombinationDto()));
        }

        private void OnRemoveDifficultyCombinationItem()
        {
            // The wrapper is disposed through the factory before it leaves the list, and the
            // selection is then cleared so that the removed entry is not left selected.
            this.DifficultyCombinationWrapperFactory.Dispose(this.SelectedDifficultyCombination);
            this.SelectedItem.DifficultyCombination.Remove(this.SelectedDifficultyCombination);
            this.SelectedDifficultyCombination = null;
        }

        private void RaiseElementsDeletionAvailability(bool hasSelectionForDelete)
        {
            // Nothing is published while EventAggregator has not been injected yet.
            this.EventAggregator?.GetEvent<ElementsGridSelectionAvailabilityEvent>().Publish(hasSelectionForDelete);
        }

        private async void ReloadElements()
        {
            // The grid and the stored selection are cleared first, and deletion is disabled until
            // the grid reports a new selection.
            this.Items.Clear();
            this._selectedElements.Clear();
            this.RaiseElementsDeletionAvailability(false);
            await this.GetElementChecksum();
            await this.LoadItemsFromDb();
            // The freshly loaded rows count as clean, so edit mode is not enabled by loading.
            this.Items.ResetDirty();
        }

        private async Task SaveDirtyItems()
        {
            try
            {
                // The server saves one element a call, so every edited row is sent in turn.
                foreach (var item in this.Items.Where(i => i.IsDirty).ToList())
                {
                    await this.SaveItemToDatabase(item);
                }
                // The dirty flags are reset only after every row has been saved.
                this.Items.ResetDirty();
                await this.GetElementChecksum();
            }
            catch (Exception e)
            {
                // A failed save leaves the rows not yet saved dirty.
                this.PrismMessageBox.ShowUserNotification(Infrastructure.Properties.Properties.Error, e.Message);
            }
        }

        private async Task SendViaHttpPost(byte[] file)
        {
            using (var client = new HttpClient())
            {
                var server = this.ConfigurationWrapper.GetUiSettings().FsManagerAddress;

                var currentConnection = this._configurationWrapper.GetCurrentConnection();
                if (!string.IsNullOrEmpty(currentConnection))
                {
                    // A non-empty current connection replaces the configured FsManagerAddress.
                    server = currentConnection;
                }

                // An upload that runs longer than 120 seconds is cancelled, which ImportPdf
                // reports as a timeout.
                client.Timeout = TimeSpan.FromSeconds(120);
                client.BaseAddress = new Uri($"http://{server}/");
                client.DefaultRequestHeaders.Accept.Clear();

                var byteArrayContent = new ByteArrayContent(file);
                var response = await client.PostAsync("pdf/upload", byteArrayContent);
                // A response without a success status throws, which faults the task, so ImportPdf
                // shows the error.
                response.EnsureSuccessStatusCode();
                var result = response.Content.ReadAsStringAsync().Result;

                // The text of the server's response body is shown after the count label.
                this.PrismMessageBox.ShowUserNotification(Properties.Resources.Information,
                    Properties.Resources.ElementsImported + ": " + result);
            }
        }

        private void SetElementGroups()
        {
            // The type is derived from the selected group, so the list lists the groups of the
            // same type as the one being shown.
            var typeFrom = GetElementTypeFrom(this._selectedElementGroup);
            this.SetElementGroups(typeFrom);
        }

        private void SetElementGroups(ElementTypeDto? elementTypeDto)
        {
            this.ElementGroups.Clear();
            // A null type gives a single None entry instead of a lookup in the map.
            if (elementTypeDto != null)
            {
                switch (elementTypeDto)
                {
                    case ElementTypeDto.SinglesPairs:
                    {
                        // Indexing the map throws if the type has no entry, so the map from a
                        // loaded page has to contain it.
                        foreach (var group in _elementGroups[ElementTypeDto.SinglesPairs])
                        {
                            ElementGroups.Add(new ElementGroupWrapper { ElementGroup = group, Description = EnumHelper.Description(group) });
                        }
                        break;
                    }
                    case ElementTypeDto.IceDance:
                    {
                        foreach (var group in _elementGroups[ElementTypeDto.IceDance])
                        {
                            ElementGroups.Add(new ElementGroupWrapper { ElementGroup = group, Description = EnumHelper.Description(group) });
                        }
                        break;
                    }
                    case ElementTypeDto.SynchronizedSkating:
                    {
                        foreach(var group in _elementGroups[ElementTypeDto.SynchronizedSkating])
                        {
                            ElementGroups.Add(new ElementGroupWrapper { ElementGroup = group, Description = EnumHelper.Description(group) });
                        }
                        break;
                    }
                    case ElementTypeDto.SoloIceDance:
                    {
                        foreach (var group in _elementGroups[ElementTypeDto.SoloIceDance])
                        {
                            ElementGroups.Add(new ElementGroupWrapper { ElementGroup = group, Description = EnumHelper.Description(group) });
                        }
                        break;
                    }
                }
            }
            else
            {
                this.ElementGroups.Add(new ElementGroupWrapper { ElementGroup = ElementGroupDto.None, Description = EnumHelper.Description(ElementGroupDto.None)});
            }
        }

        private void ShowElementImportedInfo(ImportScaleOfValuesResponse result)
        {
            // One message shows the total, added and updated counts returned by the import.
            this.PrismMessageBox.ShowUserNotification(Properties.Resources.Information,
                $"{Properties.Resources.ElementsImported}: {result.Count} {Properties.Resources.ElementsAdded}: {result.Added} {Properties.Resources.ElementsUpdated}: {result.Updated}");
        }

        private void OnItemsDirtyChanged(object sender, EventArgs args)
        {
            // Every change of the grid's dirty state is published, so the global actions can
            // switch edit mode on or off.
            this.EventAggregator?.GetEvent<EnableEditMode>().Publish(this.Items.IsDirty);
        }
    }
}
