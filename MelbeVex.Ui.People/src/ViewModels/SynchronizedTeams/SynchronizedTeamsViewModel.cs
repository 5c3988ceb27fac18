/*
 * Lists synchronized teams from the server hub in pages, keeps the selected team's save and cancel
 * commands hooked into the shared toolbar, and handles add, delete and two XML imports.
 * OnNavigatedTo loads clubs, shows the toolbar view in GlobalActionsRegion and reloads the list;
 * OnNavigatedFrom publishes the deactivate event and removes the toolbar. The toolbar commands
 * created in the constructor call back into this class, so toolbar and list share state through
 * SelectedSynchronizedTeam. Every reload hands existing wrappers back to the factory and rebuilds
 * them from server DTOs.
 */
using System;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Properties;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.SynchronizedTeams;
using ServiceContracts.Events.Categories;
using ServiceContracts.SignalR;
using Identifier = ServiceContracts.Settings.Identifier;
using System.Windows.Forms;
using System.Linq;
using System.IO;

namespace MelbeVex.Ui.People.ViewModels.SynchronizedTeams
{
    public class SynchronizedTeamsViewModel : ViewModelBase, INavigationAware
    {
        private readonly IEventAggregator _eventAggregator;

        private readonly IHubProxy _synchronizedTeamHub;

        private readonly IHubProxy _isuCalcFsLegacyHub;

        private SynchronizedTeamWrapper _selectedSynchronizedTeam;

        /// <summary>
        /// Counts reloads; a GetAllItems run whose captured number no longer matches stops adding
        /// pages, so overlapping reloads never mix their results.
        /// </summary>
        private int _loadVersion;

        public IClubProvider ClubProvider { get; set; }

        public INationProvider NationProvider { get; set; }

        public IPrismMessageBox PrismMessageBox { get; set; }

        public IRegionManager RegionManager { get; set; }

        public SynchronizedTeamWrapper SelectedSynchronizedTeam
        {
            get { return _selectedSynchronizedTeam; }

            set
            {
                // Order matters: the outgoing team gets GlobalRegister(true) while the field still
                // holds it, then the new team gets GlobalRegister() once stored; a null on either
                // side is skipped.
                SelectedSynchronizedTeam?.GlobalRegister(true);
                _selectedSynchronizedTeam = value;
                SelectedSynchronizedTeam?.GlobalRegister();
                var competitorSetEvent = _eventAggregator.GetEvent<CompetitorSetEvent>();
                // The category type is set on the shared event instance just before Publish, so
                // subscribers reading it see synchronized skating for this selection, which may be
                // null when the selection is cleared.
                competitorSetEvent.CategoryTypeDto = CategoryTypeDto.SynchronizedSkating;
                competitorSetEvent.Publish(value);
                RaisePropertyChanged();
            }
        }

        public IStatusBarHelper StatusBarHelper { get; set; }

        public ISynchronizedTeamWrapperFactory SynchronizedTeamFactory { get; set; }

        public DirtyObservableCollection<SynchronizedTeamWrapper> SynchronizedTeams { get; set; }

        public SynchronizedTeamsViewModel(
            IServiceFactory factory,
            IEventAggregator eventAggregator,
            ISynchronizedTeamsGlobalActionsViewModel globalActionsViewModel)
        {
            _eventAggregator = eventAggregator;
            SynchronizedTeams = new DirtyObservableCollection<SynchronizedTeamWrapper>();
            _synchronizedTeamHub = factory.GetSynchronizedTeamHub();

            _isuCalcFsLegacyHub = factory.GetIsuCalcFsLegacyHub();

            globalActionsViewModel.CommandAdd = new AutoCanExecuteCommand(AddSynchronizedTeam);
            // Delete is enabled only while a team is selected, which DeleteSynchronizedTeam relies
            // on when it reads SelectedSynchronizedTeam.Name without a null check.
            globalActionsViewModel.CommandDelete = new AutoCanExecuteCommand(DeleteSynchronizedTeam, () => SelectedSynchronizedTeam != null);
            globalActionsViewModel.CommandImport = new DelegateCommand<ImportInformation?>(ImportSynchronizedTeams);
            globalActionsViewModel.CommandImportPlannedElementsAndMusic = new DelegateCommand(ImportPlannedElementsAndMusic);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _eventAggregator.GetEvent<SubViewsActivateEvent>().Publish(false);
            NavigationHelper.RemoveGlobalActions(RegionManager);
        }

        /// <summary>
        /// async void because the navigation callback returns void; the list load finishes after
        /// this method has already returned to the navigation code.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            ClubProvider.LoadClubs();
            RegionManager.RequestNavigate("GlobalActionsRegion", "SynchronizedTeamsGlobalActionsView");
            _eventAggregator.GetEvent<SubViewsActivateEvent>().Publish(true);

            await GetAllItems();
        }
        
        /// <summary>
        /// Delete a synchronized team.
        /// </summary>
        public async void DeleteSynchronizedTeam()
        {
            string question = string.Format(Properties.DeleteQuestion, SelectedSynchronizedTeam.Name);
            bool delete = PrismMessageBox.AskUserConfirmation(Properties.Warning, question);
            if (!delete) return;

             // If team has not been saved 
             if (SelectedSynchronizedTeam.CompetitorIdentifier.Id == 0)
            {
                 // .. simply remove from the list of teams.
                SynchronizedTeams.Remove(SelectedSynchronizedTeam);
                return;
            }
            
            // The team is captured before the await because the selection can change while the
            // server call runs; the removal and the selection check after the await use this
            // reference.
            var team = SelectedSynchronizedTeam;
            // Remove the team from the database.
            var deleteSynchronizedTeam = await _synchronizedTeamHub.Invoke<DeleteSynchronizedTeamResponse>(
                       "DeleteSynchronizedTeam",
                       new DeleteSynchronizedTeamRequest
                       {
                           Identifier = team.CompetitorIdentifier
                       });
            // A non-empty Participations list means the server refused the delete; each entry is
            // appended on its own line after the formatted warning and the team stays in the list.
            if (deleteSynchronizedTeam.Participations.Count > 0)
            {
                // The team has participations, not possible to delete.
                string message = string.Format(Properties.AthleteAssignmentWarning, team.Name, Environment.NewLine);
                deleteSynchronizedTeam.Participations.ToList().ForEach(i => message += "\n" + i);
                PrismMessageBox.ShowUserNotification("Warning", message);
            }
            else
            {
                // Close the edit windows.
                SynchronizedTeamFactory.Dispose(team);

                SynchronizedTeams.Remove(team);
                SynchronizedTeams.ResetDirty();
                // The selection is cleared only if it still points at the deleted team; if the
                // user picked another team during the await, that choice is kept.
                if (SelectedSynchronizedTeam == team) SelectedSynchronizedTeam = null;
            }
        }
        /// <summary>
        /// Gets all items.
        /// </summary>
        protected async Task GetAllItems()
        {
            // Existing wrappers are handed back to the factory before the list is cleared, since
            // the factory creates each wrapper and also disposes it on delete.
            foreach (var synchronizedTeam in SynchronizedTeams)
            {
                SynchronizedTeamFactory.Dispose(synchronizedTeam);
            }
            SynchronizedTeams.Clear();
            // Taking a new version before the first await makes any earlier load still waiting on
            // the hub stop at its version check.
            var version = ++_loadVersion;

            // Pages of 10 are requested at StartIndex 0, 10, 20 and so on until a page comes back
            // empty; with 23 teams the requests start at 0, 10, 20 and 30, and the fourth, empty
            // page ends the loop.
            var request = new GetSynchronizedTeamsRequest { Options = new ListOptionDto() { Count = 10, StartIndex = 0 } };
            GetSynchronizedTeamsResponse response;
            do
            {
                response = await _synchronizedTeamHub.Invoke<GetSynchronizedTeamsResponse>(
                    "GetSynchronizedTeams",
                    request);
                // A newer load has started, so this one returns without adding rows or calling
                // ResetDirty.
                if (version != _loadVersion) return;
                // A null response ends paging but keeps the teams already added and still calls
                // ResetDirty.
                if (response == null) break;
                foreach (var skater in response.SynchronizedTeams)
                {
                    SynchronizedTeams.Add(SynchronizedTeamFactory.Create(skater));
                }

                request.Options.StartIndex += request.Options.Count;
            } while (response.SynchronizedTeams.Count > 0);
            SynchronizedTeams.ResetDirty();
        }

        private void AddSynchronizedTeam()
        {
            var skaterWrapper = SynchronizedTeamFactory.Create(new SynchronizedTeamDto());
            // DeleteSynchronizedTeam treats a team whose Id is 0 as unsaved and removes it locally
            // without a server call.
            skaterWrapper.ModificationIndicator = "N";
            SynchronizedTeams.Add(skaterWrapper);
            // Selecting it registers its save and cancel with the toolbar and publishes the
            // competitor event.
            SelectedSynchronizedTeam = skaterWrapper;
        }

        private async void ImportPlannedElementsAndMusic()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                DefaultExt = ".xml",
                ShowReadOnly = true,
            };

            // Only OK or Yes starts an import; any other dialog result ends the method with no
            // status change.
            var result = openFileDialog.ShowDialog();
            switch (result)
            {
                case DialogResult.OK:
                case DialogResult.Yes:
                    // Shows an indeterminate progress bar while the file is read and sent; the
                    // later Deferred messages hide the bar.
                    StatusBarHelper.ShowStatus("Importing Planned Elements and Music...", StatusBarDuration.Keep, ProgressBarAppearance.Indeterminate);
                    try
                    {
                        var fileContent = File.ReadAllText(openFileDialog.FileName);
                        // A failure here skips the done message and the reload, and shows the
                        // failure status instead.
                        await _isuCalcFsLegacyHub.Invoke<Response>("ImportFromIsuCalcFs",
                            new ImportFromXmlRequest
                            {
                                ImportXml = fileContent
                            });
                    }
                    catch (Exception ex)
                    {
                        StatusBarHelper.ShowStatus($"Import failed: {ex.Message}", StatusBarDuration.Deferred, ProgressBarAppearance.Hidden);
                        return;
                    }
                    StatusBarHelper.ShowStatus("Import done.", StatusBarDuration.Deferred, ProgressBarAppearance.Hidden);
                    await GetAllItems();
                    break;
            }
        }
        /// <summary>
        /// Import Synchorized Teams from xml.
        /// </summary>
        private async void ImportSynchronizedTeams(ImportInformation? importInformation)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                DefaultExt = ".xml",
                ShowReadOnly = true,
            };

            var result = openFileDialog.ShowDialog();
            switch (result)
            {
                case DialogResult.OK:
                case DialogResult.Yes:
                    // A null import kind, as when the command runs without a parameter, falls back
                    // to ImportInformation.Complete.
                    if (importInformation is null)
                    {
                        importInformation = ImportInformation.Complete;
                    }
                    StatusBarHelper.ShowStatus("Importing Synchronized Teams...", StatusBarDuration.Keep, ProgressBarAppearance.Indeterminate);
                    string fileContent;
                    // Only reading the file is inside this try; a hub failure is reported by the
                    // continuation below instead.
                    try
                    {
                        fileContent = File.ReadAllText(openFileDialog.FileName);
                    }
                    catch (Exception ex)
                    {
                        StatusBarHelper.ShowStatus($"Import failed: {ex.Message}", StatusBarDuration.Deferred, ProgressBarAppearance.Hidden);
                        return;
                    }
                    // The awaited task is the ContinueWith continuation, which completes normally
                    // even when the hub call faults or is cancelled, so GetAllItems below runs
                    // after a failed import too, unlike the planned-elements import.
                    await _synchronizedTeamHub.Invoke<Response>("ImportFromXml",
                        new ImportFromXmlRequest
                        {
                            ImportXml = fileContent,
                            ImportInformation = importInformation.Value,
                        }).ContinueWith((t) =>
                        {
                            // The continuation runs on the captured synchronization context of the
                            // calling thread, so the status bar is updated there; for a cancelled
                            // call Exception is null and the message ends right after "Import
                            // failed: ".
                            if (t.IsCanceled || t.IsFaulted)
                            {
                                StatusBarHelper.ShowStatus($"Import failed: {t.Exception?.InnerExceptions.FirstOrDefault()?.Message}", StatusBarDuration.Deferred, ProgressBarAppearance.Hidden);
                                return;
                            }
                            StatusBarHelper.ShowStatus("Import done.", StatusBarDuration.Deferred, ProgressBarAppearance.Hidden);
                        }, TaskScheduler.FromCurrentSynchronizationContext());
                    await GetAllItems();
                    break;
            }
        }
    }
}
