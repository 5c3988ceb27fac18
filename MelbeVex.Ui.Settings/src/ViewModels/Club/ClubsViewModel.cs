/*
 * Manages the club list screen. The screen loads clubs from the club hub into a dirty-tracking
 * collection and handles save, new, delete, cancel, XML import and XML export through the global
 * actions event while it is navigated to. Any change in the collection's dirty state is published
 * as EnableEditMode. A reload clears the list, reads the competition settings to decide whether
 * the second language is shown, loads the clubs, asks ClubProvider to reload, and then clears the
 * dirty state. After a save, delete or import, ClubProvider is reloaded so that other users of the
 * club list see the change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Properties;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.Settings.Views.Club;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Events;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Settings.ViewModels.Club
{
    using Properties = MelbeVex.Ui.Infrastructure.Properties.Properties;

    public class ClubsViewModel : ViewModelBase, INavigationAware
    {
        /// <summary>
        /// The club hub is used for all club reads, writes, import and export. The competition hub
        /// is used only to read the language setting.
        /// </summary>
        private readonly IHubProxy _clubHub;
        private readonly IHubProxy _competitionHub;
        /// <summary>
        /// This holds the default enum value until UpdateSettings sets it from the server.
        /// </summary>
        private AdditionalLanguage _additionalLanguage;
        private ClubWrapper _selectedItem;
        /// <summary>
        /// These dependencies are property-injected, so they are still null while the constructor
        /// runs.
        /// </summary>
        public IEventAggregator EventAggregator { get; set; }
        public DirtyObservableCollection<ClubWrapper> Items { get; }
        public IPrismMessageBox PrismMessageBox { get; set; }
        public IRegionManager RegionManager { get; set; }

        public ClubWrapper SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                _selectedItem = value;
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// Example: English hides the second-language field, and any other language shows it.
        /// </summary>
        public bool ShowAdditionalLanguage => _additionalLanguage != AdditionalLanguage.English;

        public IStatusBarHelper StatusBarHelper { get; set; }
        public IClubProvider ClubProvider { get; set; }

        public ClubsViewModel(IServiceFactory factory)
        {
            Items = new DirtyObservableCollection<ClubWrapper>();

            _clubHub = factory.GetClubHub();
            _competitionHub = factory.GetCompetitionOnlyHub();

            // EventAggregator is not set yet at this point, which is why Items_DirtyChanged uses a
            // null-conditional call.
            Items.DirtyChanged += Items_DirtyChanged;
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionsSettings>().Unsubscribe(HandleGlobalActions);
            NavigationHelper.RemoveGlobalActions(RegionManager);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Shows the club-specific global action buttons and the property panel before loading,
            // then subscribes to actions last.
            RegionManager.RequestNavigate("GlobalActionsRegion", "ClubsGlobalActionsView");
            RegionManager.RegisterViewWithRegion("ClubsPropertyRegion", typeof(ClubsPropertiesView));

            ReloadClubs();

            EventAggregator.GetEvent<GlobalActionsSettings>().Subscribe(HandleGlobalActions);
        }

        public async Task UpdateSettings()
        {
            // If Settings is null or empty, FirstOrDefault gives null and the language falls back
            // to English, which hides the additional-language field.
            var settingsResponse = await _competitionHub.Invoke<GetCompetitionSettingsResponse>("GetCompetitionSettings", new Request());
            var settings = settingsResponse.Settings?.FirstOrDefault();

            _additionalLanguage = settings?.AdditionalLanguage ?? AdditionalLanguage.English;
            RaisePropertyChanged("ShowAdditionalLanguage");
        }

        protected Task<DeleteClubResponse> DeleteItemFromDatabase(ClubDto toBeDeleted)
        {
            // The club is identified to the server only by its ShortName.
            return _clubHub.Invoke<DeleteClubResponse>("DeleteClub",
                                                       new DeleteClubRequest
                                                       {
                                                           ShortName = toBeDeleted.ShortName
                                                       });
        }

        protected async Task LoadItemsFromDb()
        {
            var clubsResponse = await _clubHub.Invoke<GetClubsResponse>("GetClubs", new Request());
            // Each club is wrapped and added one at a time through AddItem.
            clubsResponse.Clubs.ForEach(AddItem);
        }

        protected async Task<ClubDto> RevertItem(ClubDto item)
        {
            // The lookup key comes from SelectedItem, not from the item argument, so SelectedItem
            // must be set. The result is the first matching club, or null if there is none.
            return (await _clubHub.Invoke<GetClubsResponse>("GetClubs",
                                                            new GetClubsRequest
                                                            {
                                                                ShortName = SelectedItem.Item.ShortName
                                                            })).Clubs.FirstOrDefault();
        }

        protected async Task<ClubDto> SaveItemToDatabase(ClubDto toBeSavedItem)
        {
            var response = await _clubHub.Invoke<SaveClubResponse>("SaveClub",
                                                                   new SaveClubRequest
                                                                   {
                                                                       Club = toBeSavedItem
                                                                   });
            return response.SavedClub;
        }

        private void AddItem(ClubDto club)
        {
            // Items is bound to the view, so the add runs on the UI thread. Invoke waits for the
            // add to finish, which keeps the server's order.
            Application.Current.Dispatcher.Invoke(() => { Items.Add(new ClubWrapper(club)); });
        }

        private void Cancel()
        {
            // Unsaved edits are dropped by loading the list again from the server.
            ReloadClubs();
        }

        /// <summary>
        /// Runs only after the user confirms the delete. On a server error, the list and the
        /// selection are left as they were.
        /// </summary>
        private async void ConfirmationCallback()
        {
            var response = await DeleteItemFromDatabase(SelectedItem.Item);
            if (response.HasErrors)
            {
                PrismMessageBox.ShowUserNotification(Properties.Error, response.ErrorMessage);
                return;
            }

            // SelectedItem is still the club that was just deleted. ResetDirty afterwards keeps
            // the removal from counting as an unsaved edit when no other club has unsaved edits.
            Items.Remove(SelectedItem);
            if (!Items.Any(n => n.IsDirty))
                Items.ResetDirty();

            ClubProvider.LoadClubs();
        }

        private void DeleteClub()
        {
            if (SelectedItem == null)
                return;

            PrismMessageBox.AskUserConfirmation(Properties.Warning, Properties.DeleteItemWarning, ConfirmationCallback);
        }

        private async void ExportClubs()
        {
            var saveFileDialog = new System.Windows.Forms.SaveFileDialog {DefaultExt = ".xml", FileName = "clubs.xml"};

            // Yes and OK are both treated as confirmation. Any other result exports nothing.
            switch (saveFileDialog.ShowDialog())
            {
                case System.Windows.Forms.DialogResult.Yes:
                case System.Windows.Forms.DialogResult.OK:
                    StatusBarHelper.ShowStatus(Properties.ExportingClubs, StatusBarDuration.Deferred, ProgressBarAppearance.Indeterminate);
                    // The export sends the clubs currently in memory, including unsaved edits and
                    // new clubs. The returned XML replaces any existing file at the chosen path.
                    var response = await _clubHub.Invoke<ExportClubsResponse>("ExportClubs",
                                                                              new ExportClubsRequest
                                                                              {
                                                                                  Clubs = Items.Select(wrapper => wrapper.Item).ToList()
                                                                              });
                    File.WriteAllText(saveFileDialog.FileName, response.ImportXml);
                    StatusBarHelper.ShowStatus(Properties.ExportDone, StatusBarDuration.Deferred, ProgressBarAppearance.Hidden);
                    break;
            }
        }

        private async void HandleGlobalActions(ActionType actionType)
        {
            switch (actionType)
            {
                case ActionType.Save:
                    await SaveDirtyItems();
                    break;
                case ActionType.New:
                    // The new empty club is selected so the property panel edits it. It reaches
                    // the server only through SaveDirtyItems, which sends only dirty wrappers.
                    var new_club = new ClubWrapper(new ClubDto());
                    Items.Add(new_club);
                    SelectedItem = new_club;
                    break;
                case ActionType.Delete:
                    DeleteClub();
                    break;
                case ActionType.Cancel:
                    Cancel();
                    break;
                case ActionType.ImportXml:
                    ImportClubs();
                    break;
                case ActionType.ExportXml:
                    ExportClubs();
                    break;
                default:
                    // Because this method is async void, the exception is not returned to the
                    // publisher but raised on the caller's synchronization context.
                    throw new ArgumentOutOfRangeException(nameof(actionType), actionType, null);
            }
        }

        private async void ImportClubs()
        {
            var fileBrowser = new System.Windows.Forms.OpenFileDialog { DefaultExt = ".xml", ShowReadOnly = true };

            switch (fileBrowser.ShowDialog())
            {
                case System.Windows.Forms.DialogResult.Yes:
                case System.Windows.Forms.DialogResult.OK:
                    var xml = fileBrowser.FileName;
                    StatusBarHelper.ShowStatus(Properties.ImportingClubs,
                                               StatusBarDuration.Deferred,
                                               ProgressBarAppearance.Indeterminate);

                    Response importResponse;
                    try
                    {
                        var fileContent = File.ReadAllText(xml);
                        // The file is read on the client and its whole text is sent to the hub,
                        // which does the actual import.
                        importResponse = await _clubHub.Invoke<Response>("ImportClubs", new ImportClubsRequest{ImportXml = fileContent});
                    }
                    catch (Exception e)
                    {
                        // An unreadable file or a failed hub call is shown like an import error.
                        PrismMessageBox.ShowUserNotification(Properties.Error, e.Message);
                        break;
                    }
                    // A failed import leaves the status bar on the importing message and does not
                    // reload the list.
                    if (importResponse.HasErrors)
                    {
                        PrismMessageBox.ShowUserNotification(Properties.Error, importResponse.ErrorMessage);
                        break;
                    }

                    StatusBarHelper.ShowStatus(Properties.ImportDone,
                                               StatusBarDuration.Deferred,
                                               ProgressBarAppearance.Hidden);

                    // Reload screen
                    ReloadClubs();
                    break;
            }
        }

        private async void ReloadClubs()
        {
            // The list is cleared first so a reload never shows old and new clubs side by side.
            Items.Clear();
            await UpdateSettings();

            await LoadItemsFromDb();

            // ResetDirty comes last, after LoadItemsFromDb has added every club, so that loading
            // does not count as an unsaved edit. As async void, callers such as OnNavigatedTo and
            // Cancel do not wait for it.
            ClubProvider.LoadClubs();

            // Clear IsDirty status
            Items.ResetDirty();
        }

        private async Task SaveDirtyItems()
        {
            // Clubs are saved one after another, each call awaited before the next. If a call
            // throws, the rest are skipped and the dirty state and ClubProvider are left
            // unchanged.
            foreach (var wrapper in Items.Where(n => n.IsDirty))
            {
                await SaveItemToDatabase(wrapper.Item);
            }

            // Clear IsDirty status
            Items.ResetDirty();

            ClubProvider.LoadClubs();
        }

        private void Items_DirtyChanged(object sender, EventArgs args)
        {
            // Example: the first edit makes the collection dirty, and true is published so the
            // save and cancel actions can be enabled.
            EventAggregator?.GetEvent<EnableEditMode>().Publish(Items.IsDirty);
        }
    }
}
