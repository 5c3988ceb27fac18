/*
 * Drives the nations screen. It loads all nations from the settings hub into a dirty-tracking
 * collection of NationWrapper items, reacts to the global action buttons, and manages PNG flag
 * files in a Flags folder beside the entry assembly. Each change in the collection's dirty state
 * is published as EnableEditMode, which switches the global action buttons between the edit set
 * and the browse set. Save sends only dirty items, Cancel reloads everything, and Delete asks for
 * confirmation first; each of these, like a successful XML import, ends by reloading
 * NationProvider. Flag files are matched to nations by the first three characters of the file
 * name.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Settings.Views.Nation;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using MessageButton = DevExpress.Mvvm.MessageButton;
using MessageResult = DevExpress.Mvvm.MessageResult;
using IOpenFileDialogService = DevExpress.Mvvm.IOpenFileDialogService;

namespace MelbeVex.Ui.Settings.ViewModels.Nation
{
    using Properties = MelbeVex.Ui.Infrastructure.Properties.Properties;

    /// <summary>
    /// View model for <see cref="NationWrapper" />
    /// </summary>
    public class NationsViewModel : ViewModelBase, INavigationAware
    {
        /// <summary>
        /// Commands are created in CreateCommands, which only the factory constructor calls; the
        /// parameterless constructor leaves the commands, Items and ExternalImages unassigned.
        /// </summary>
        public ICommand CommandAddImage { get; private set; }

        public ICommand CommandDeleteImage { get; private set; }

        /// <summary>
        /// Resolves the dialog service by key from the service container on every access.
        /// </summary>
        protected IDialogService DialogServiceDeleteWarning => ServiceContainer.GetService<IDialogService>("DeleteWarning");

        protected IDialogService DialogServiceError => ServiceContainer.GetService<IDialogService>("ErrorFile");

        /// <summary>
        /// Gets or sets the event aggregator.
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Files currently in the Flags folder: refilled on each navigation to this view, and
        /// updated here as images are added or deleted.
        /// </summary>
        public ObservableCollection<FileInfo> ExternalImages { get; }

        /// <summary>
        /// Dirty-tracking list behind the grid; its DirtyChanged event drives EnableEditMode
        /// through ItemsOnDirtyChanged.
        /// </summary>
        public DirtyObservableCollection<NationWrapper> Items { get; }

        public INationProvider NationProvider { get; set; }

        public INationWrapperFactory NationWrapperFactory { get; set; }

        public IOpenFileDialogService OpenFileDialogService => GetService<IOpenFileDialogService>();

        public IPrismMessageBox PrismMessageBox { get; set; }

        public IRegionManager RegionManager { get; set; }

        /// <summary>
        /// Set without change notification; CommandDeleteImage can execute only while it is not
        /// null.
        /// </summary>
        public FileInfo SelectedImage { get; set; }

        public NationWrapper SelectedItem
        {
            get => _selectedItem;
            set
            {
                _selectedItem = value;
                RaisePropertyChanged();
            }
        }

        public IStatusBarHelper StatusBarHelper { get; set; }

        #region Fields

        private readonly IHubProxy _settingsHub;

        /// <summary>
        /// Resolved in OnNavigatedTo and used by OnAddImage as the copy destination.
        /// </summary>
        private DirectoryInfo _flagsPath;

        private NationWrapper _selectedItem;

        #endregion

        #region c-tor

        public NationsViewModel()
        {
        }

        public NationsViewModel(IServiceFactory factory)
        {
            Items = new DirtyObservableCollection<NationWrapper>();
            _settingsHub = factory.GetSettingsHub();
            // Every later dirty change, including those from clearing and refilling during a
            // reload, reaches ItemsOnDirtyChanged; its null-conditional call skips publishing
            // while EventAggregator is still unset.
            Items.DirtyChanged += ItemsOnDirtyChanged;
            ExternalImages = new ObservableCollection<FileInfo>();
            CreateCommands();
        }

        #endregion

        #region INavigationAware

        /// <summary>
        /// Called to determine if this instance can handle the navigation request.
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <returns></returns>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Called when the implementer is being navigated away from.
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Unsubscribe(HandleGlobalActions);
            NavigationHelper.RemoveGlobalActions(RegionManager);
        }

        /// <summary>
        /// Called when the implementer has been navigated to.
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Shows the nations button set in the global actions region and attaches the
            // properties view to its own region.
            RegionManager.RequestNavigate("GlobalActionsRegion", "NationsGlobalActionsView");
            RegionManager.RegisterViewWithRegion("NationsPropertyRegion", typeof(NationsPropertiesView));

            // ReloadNations is async void, so the subscription and the folder scan below run while
            // the load is still in progress.
            ReloadNations();
            EventAggregator.GetEvent<GlobalActionsSettings>().Subscribe(HandleGlobalActions);

            // With no entry assembly location the method returns here, leaving ExternalImages
            // unchanged.
            var path = Assembly.GetEntryAssembly()?.Location; 
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            var assemblyFile = new FileInfo(path);
            var assemblyFileDirectory = assemblyFile.Directory;

            if (assemblyFileDirectory != null)
            {
                var externalImagePath = Path.Combine(assemblyFileDirectory.FullName, "Flags");
                _flagsPath = new DirectoryInfo(externalImagePath);
            }

            // Creating the folder when it is missing lets GetFiles below succeed; an existing
            // folder is left as it is.
            if (!_flagsPath.Exists)
            {
                _flagsPath.Create();
            }

            ExternalImages.Clear();
            // All files in the folder are listed, whatever their extension.
            ExternalImages.AddRange(_flagsPath.GetFiles());
        }
        #endregion

        #region Database Handles


        /// <summary>
        /// Delete nation from database.
        /// </summary>
        /// <param name="toBeDeleted"></param>
        /// <returns></returns>
        protected Task DeleteItemFromDatabase(NationDto toBeDeleted)
        {
            var deleteRequest = new DeleteNationRequest()
            {
                NocCode = toBeDeleted.NocCode
            };

            // Only the NOC code is sent, so the server identifies the nation to delete by that
            // code alone.
            return _settingsHub.Invoke<Response>("DeleteNation", deleteRequest);
        }


        /// <summary>
        /// Get the results from the database and save them to <see cref="Items" />
        /// </summary>
        /// <returns></returns>
        protected async Task LoadItemsFromDb()
        {
            // Items is not cleared here, so callers clear it first, as ReloadNations does;
            // otherwise the nations would be appended a second time.
            var getNationsResponse = await _settingsHub.Invoke<GetNationsResponse>("GetNations", new GetNationsRequest());
            
            foreach (var getDtoNation in getNationsResponse.Nations)
            {
                AddItem(getDtoNation);
            }
        }

        /// <summary>
        /// Action performed when reverting a items. Method gets the item from the database and returns it.
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        protected async Task<NationDto> RevertItem(NationDto item)
        {
            // Asks the hub for nations filtered by the selected item's NOC code and returns the
            // first match, or null when the list comes back empty.
            var response = await _settingsHub.Invoke<GetNationsResponse>("GetNations", new GetNationsRequest() { NocCode = SelectedItem.NocCode });
            return response.Nations.FirstOrDefault();
        }

        /// <summary>
        /// Save or update nations to database.
        /// </summary>
        /// <param name="toBeSavedItem"></param>
        /// <returns></returns>
        protected async Task<NationDto> SaveItemToDatabase(NationDto toBeSavedItem)
        {
            var saveNationRequest = new SaveNationRequest
            {
                Nation = toBeSavedItem
            };

            var saveNationsResponse = await _settingsHub.Invoke<SaveNationResponse>("SaveNation", saveNationRequest);
            // Returns the nation as the server reports it after saving.
            return saveNationsResponse.SavedNation;
        }
        #endregion

        #region Private Method

        private void AddItem(NationDto getDtoNation)
        {
            // Adding through the application dispatcher keeps changes to the bound collection on
            // the UI thread, which WPF requires, even when this runs after an awaited hub call.
            Application.Current.Dispatcher.Invoke(() => { Items.Add(NationWrapperFactory.Create(getDtoNation)); });
        }

        private void Cancel()
        {
            ReloadNations();
        }

        private async void ConfirmationCallback()
        {
            // The server delete completes before the wrapper is removed locally, and ResetDirty
            // follows so the removal does not leave the screen in edit mode.
            await DeleteItemFromDatabase(SelectedItem.Item);
            Items.Remove(SelectedItem);
            Items.ResetDirty();
            NationProvider.LoadNations();
        }

        /// <summary>
        /// Create all commands
        /// </summary>
        private void CreateCommands()
        {
            CommandAddImage = new DelegateCommand(OnAddImage);
            // Delete Image is enabled only while an image is selected.
            CommandDeleteImage = new DelegateCommand(OnDeleteImage, () => SelectedImage != null);
        }

        private void DeleteNation()
        {
            // With nothing selected, no confirmation dialog is shown and nothing is deleted.
            if (SelectedItem == null)
            {
                return;
            }

            // The deletion itself runs in ConfirmationCallback, and only if the user confirms.
            PrismMessageBox.AskUserConfirmation(Properties.Warning, Properties.DeleteItemWarning, ConfirmationCallback);
        }

        /// <summary>
        /// Handle genernic actions
        /// </summary>
        /// <param name="actionType"></param>
        private async void HandleGlobalActions(ActionType actionType)
        {
            switch (actionType)
            {
                case ActionType.ImportXml:
                    ImportNation();
                    break;
                case ActionType.Save:
                    await SaveDirtyItems();
                    break;
                case ActionType.Cancel:
                    Cancel();
                    break;
                case ActionType.New:
                    // The new nation starts as an empty DTO and reaches the server only through
                    // Save, which sends only items marked dirty.
                    var item = NationWrapperFactory.Create(new NationDto());
                    Items.Add(item);
                    SelectedItem = item;
                    break;
                case ActionType.Delete:
                    DeleteNation();
                    break;
            }
        }

        private async void ImportNation()
        {
            // DefaultExt only supplies an extension for names typed without one; no filter is set,
            // so any file can be chosen.
            var openFileDialog = new System.Windows.Forms.OpenFileDialog { DefaultExt = ".xml", ShowReadOnly = true };
            var result = openFileDialog.ShowDialog();

            switch (result)
            {
                case System.Windows.Forms.DialogResult.OK:
                // Any other result, such as Cancel, leaves the method without a status message or
                // a reload.
                case System.Windows.Forms.DialogResult.Yes:
                    StatusBarHelper.ShowStatus(Properties.ImportingNations, StatusBarDuration.Keep, ProgressBarAppearance.Visible);
                
                    try
                    {
                        // The file's whole text is sent unparsed inside the import request.
                        var xmlData = File.ReadAllText(openFileDialog.FileName);

                        var importRequest = new ImportFromXmlRequest()
                        {
                            ImportXml = xmlData
                        };

                        await _settingsHub.Invoke<Response>("ImportFromMasterData", importRequest);
                    }
                    catch (Exception e)
                    {
                        // On a read or hub error, the break below leaves the switch and skips the
                        // reload, so the list keeps its state from before the import.
                        StatusBarHelper.ShowStatus("Import failed: " + e.Message, StatusBarDuration.Deferred, ProgressBarAppearance.Hidden);
                        PrismMessageBox.ShowUserNotification(Properties.Error, e.Message);
                        break;
                    }

                    StatusBarHelper.ShowStatus(Properties.ImportDone, StatusBarDuration.Deferred, ProgressBarAppearance.Visible);
                    // Reloads only after a successful import so that the imported nations appear.
                    ReloadNations();
                    break;
            }
        }

        private void OnAddImage()
        {
            // The filter limits the dialog to PNG files.
            OpenFileDialogService.Filter = "PNG Image|*.png";
            
            if (!OpenFileDialogService.ShowDialog())
            {
                return;
            }

            var selectedFile = OpenFileDialogService.File;
            if (selectedFile == null || string.IsNullOrEmpty(selectedFile.Name))
            {
                DialogServiceError.ShowDialog(MessageButton.OK, Properties.Error, null);
                return;
            }

            // The base name must be exactly three characters: "abc.png" passes, while "flag.png"
            // has a base length of 4 and is rejected.
            if (Path.GetFileNameWithoutExtension(selectedFile.Name).Length != 3)
            {
                DialogServiceError.ShowDialog(MessageButton.OK, Properties.Error, null);
                return;
            }
            
            // The copy is stored under a lowercase name and overwrites any file of that name
            // already in the folder.
            var path = Path.Combine(_flagsPath.FullName, selectedFile.Name.ToLower());
            var targetFile = selectedFile.CopyTo(path, true);
            ExternalImages.Add(targetFile);

            // Matching lowercases the NOC code and compares it with the first three characters of
            // the file name; for example, code "ABC" matches "abc.png". A nation with no match is
            // not refreshed.
            var nation = Items.FirstOrDefault(n => n.NocCode.ToLower().Equals(targetFile.Name.Substring(0, 3)));
            nation?.RefreshImage();

        }

        private void OnDeleteImage()
        {
            var result = DialogServiceDeleteWarning.ShowDialog(MessageButton.OKCancel, Properties.Warning, null);

            if (result != MessageResult.OK)
            {
                return;
            }

            if (!SelectedImage.Exists)
            {
                return;
            }

            try
            {
                // Opening with FileShare.None throws IOException when the file is held open
                // elsewhere, which stops the delete before anything is removed.
                using (var fileStream = SelectedImage.Open(FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    fileStream.Close();
                }

                SelectedImage.Delete();
                // The nation lookup compares with the name as stored, which is lowercase for files
                // added through OnAddImage.
                var nation = Items.FirstOrDefault(n => n.NocCode.ToLower().Equals(SelectedImage.Name.Substring(0, 3)));
                ExternalImages.Remove(SelectedImage);

                nation?.RefreshImage();

            }
            catch (IOException e)
            {
                StatusBarHelper.ShowStatus("File is in use: " + e.Message, StatusBarDuration.Deferred, ProgressBarAppearance.Visible);
            }
            
        }



        /// <summary>
        /// Load nations again from database
        /// </summary>
        private async void ReloadNations()
        {
            // Clearing first prevents duplicates, because LoadItemsFromDb only appends.
            Items.Clear();
            await LoadItemsFromDb();
            NationProvider.LoadNations();
            // ResetDirty runs last, so the freshly loaded items are not counted as edits.
            Items.ResetDirty();
        }

        /// <summary>
        /// Save the changes to the database
        /// </summary>
        /// <returns></returns>
        private async Task SaveDirtyItems()
        {
            // Items are saved one at a time in list order; if a save throws, the exception leaves
            // this method before ResetDirty, so the unsaved items stay dirty.
            foreach (var toBeSavedItem in Items.Where(n => n.IsDirty))
            {
                await SaveItemToDatabase(toBeSavedItem.Item);
            }

            Items.ResetDirty();
            NationProvider.LoadNations();
        }

        /// <summary>
        /// Handling when any items are dirty or if no changes were carried out. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void ItemsOnDirtyChanged(object sender, EventArgs args)
        {
            // Publishes true while any item is dirty and false otherwise;
            // NationsGlobalActionsViewModel uses the value to switch which buttons are enabled.
            EventAggregator?.GetEvent<EnableEditMode>().Publish(Items.IsDirty);
        }

        #endregion
    }
}
