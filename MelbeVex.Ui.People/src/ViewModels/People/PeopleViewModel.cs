/*
 * Backs the people screen: it keeps the observable People list of PersonWrapper rows, loads it
 * page by page from the people hub, and supplies the add, delete and import commands, which its
 * constructor places on the shared global-actions view model. Navigation drives the lifecycle:
 * arriving registers the global actions view, refreshes competition settings and reloads the list
 * when flagged, and leaving clears the grid selection and removes the global actions. Selection
 * comes in from the grid through UpdatePeopleGridSelection, which gates deletion, and goes out
 * through CompetitorSetEvent. Cache and reset events trigger a reload at once or on the next
 * visit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.People.Views;
using Prism.Events;
using Prism.Regions;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Properties;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Events;
using ServiceContracts.Events.Categories;
using ServiceContracts.Permissions;
using ServiceContracts.SignalR;
#pragma warning disable 4014

namespace MelbeVex.Ui.People.ViewModels.People
{
    public class PeopleViewModel : ViewModelBase, INavigationAware, IPeopleCache
    {
        private readonly IHubProxy _competitionHub;
        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _isuCalcFsLegacyHub;
        private readonly IHubProxy _peopleHub;
        private AdditionalLanguage _additionalLanguage;
        private readonly DelegateCommand _deletePersonCommand;
        /// <summary>
        /// Rows selected in the grid, replaced as a whole by UpdatePeopleGridSelection; the delete
        /// command can execute only while this holds at least one entry, and DeletePerson works
        /// from a copy of it.
        /// </summary>
        private readonly List<PersonWrapper> _selectedPeople = new List<PersonWrapper>();

        /// <summary>
        /// True at first, so the first navigation to this screen loads the list from the hub; set
        /// again by the reset-modification-indicator event so the next navigation reloads it.
        /// </summary>
        private bool _forceReload = true;
        /// <summary>
        /// Incremented by each GetAllPeople call; a load that sees a different value after an await
        /// has been overtaken by a newer one and stops adding rows.
        /// </summary>
        private int _loadVersion;
        public IClubProvider ClubProvider { get; set; }
        public bool IsLanrotroFeature { get; set; }
        public INationProvider NationProvider { get; set; }
        public ObservableCollection<PersonWrapper> People { get; set; }
        public IPermissionProvider PermissionProvider { get; set; }
        public IPersonWrapperFactory PersonWrapperFactory { get; set; }
        public IPrismMessageBox PrismMessageBox { get; set; }
        public IRegionManager RegionManager { get; set; }
        /// <summary>
        /// Setting this calls GlobalRegister(true) on the previous person before the switch and
        /// GlobalRegister(false) on the new one after it. It then publishes CompetitorSetEvent with
        /// the new value, possibly null, after storing on the event the category type derived from
        /// its Participation code.
        /// </summary>
        public PersonWrapper SelectedPerson
        {
            get => GetProperty(() => SelectedPerson);
            set
            {
                SelectedPerson?.GlobalRegister(true);
                SetProperty(() => SelectedPerson, value);
                SelectedPerson?.GlobalRegister(false);
                var participation = value?.Participation;
                var competitorSetEvent = _eventAggregator.GetEvent<CompetitorSetEvent>();
                competitorSetEvent.CategoryTypeDto = GetCategoryType(participation);
                competitorSetEvent.Publish(value);

                RaisePropertyChanged();
            }
        }
        /// <summary>
        /// False only while the settings report English as the additional language; UpdateSettings
        /// raises the change notification after refreshing the value.
        /// </summary>
        public bool ShowAdditionalLanguage => _additionalLanguage != AdditionalLanguage.English;
        public IStatusBarHelper StatusBarHelper { get; set; }

        public PeopleViewModel()
        {
            People = new ObservableCollection<PersonWrapper>();
        }

        /// <summary>
        /// The commands are created here and assigned onto the global actions view model, so the
        /// toolbar buttons call into this instance. Without a permission provider IsLanrotroFeature
        /// stays false.
        /// </summary>
        public PeopleViewModel(IServiceFactory factory, IPersonGlobalActionsViewModel personGlobalActionsViewModel,
             IEventAggregator eventAggregator, IPermissionProvider permissionProvider = null) : this()
        {
            _additionalLanguage = AdditionalLanguage.English;
            IsLanrotroFeature = permissionProvider?.Permissions[PermissionForFeatureDto.UsFederation] ?? false;

            personGlobalActionsViewModel.AddPerson = new DelegateCommand(AddPerson);

            var p = personGlobalActionsViewModel;
            // Delete is enabled only for a non-empty grid selection; each change to
            // _selectedPeople is followed by RaiseCanExecuteChanged so the button state keeps up.
            _deletePersonCommand = new DelegateCommand(DeletePerson, () => _selectedPeople.Count > 0);
            p.Delete = _deletePersonCommand;

            p.ImportPeople =
                new DelegateCommand<ImportInformation?>(ImportPeople);

            p.ImportPlannedElementsAndMusic = new DelegateCommand(ImportPlannedElementsAndMusic);

            _peopleHub = factory.GetPeopleHub();
            _isuCalcFsLegacyHub = factory.GetIsuCalcFsLegacyHub();
            _competitionHub = factory.GetCompetitionOnlyHub();

            _eventAggregator = eventAggregator;
            // A true UpdateCacheEvent reloads settings and people immediately, while a reset event
            // only marks the list for reload on the next navigation here.
            _eventAggregator.GetEvent<UpdateCacheEvent>().Subscribe(OnUpdateCacheEvent);

            _eventAggregator.GetEvent<ResetModificationIndicatorEvent>().Subscribe(OnModificationIndicatorUpdate);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext) => true;
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // GlobalRegister(true) is called for the shown person, as when the selection moves
            // away from it, and clearing the selection disables delete.
            SelectedPerson?.GlobalRegister(true);
            _eventAggregator.GetEvent<SubViewsActivateEvent>().Publish(false);
            UpdatePeopleGridSelection(Array.Empty<PersonWrapper>());

            NavigationHelper.RemoveGlobalActions(RegionManager);
        }
        /// <summary>
        /// INavigationAware returns void, so this is async void and nobody awaits it. Setting
        /// SelectedPerson to null publishes CompetitorSetEvent with null.
        /// </summary>
        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            ClubProvider.LoadClubs();
            SelectedPerson = null;
            UpdatePeopleGridSelection(Array.Empty<PersonWrapper>());

            RegionManager.RequestNavigate("GlobalActionsRegion", "PeopleGlobalActionsView");
            _eventAggregator.GetEvent<SubViewsActivateEvent>().Publish(true);

            // Settings are always refreshed on entry, but people are loaded only on the first visit
            // and when a reset was signalled since the last load.
            await UpdateSettings(true);
            if (!_forceReload) return;

            await GetAllPeople();
            // Cleared only after the load returns, so a load that throws leaves the flag set and
            // the next visit tries again.
            _forceReload = false;
        }

        /// <summary>
        /// Passes false so the university tab region is left as it is; imports and cache updates
        /// use this to refresh.
        /// </summary>
        public async Task GetAllItems()
        {
            await UpdateSettings(false);
            await GetAllPeople();
        }
        /// <summary>
        /// A null or empty argument clears the selection, and null entries inside the list are
        /// dropped.
        /// </summary>
        public void UpdatePeopleGridSelection(IReadOnlyList<PersonWrapper> selected)
        {
            _selectedPeople.Clear();
            if (selected != null && selected.Count > 0)
                _selectedPeople.AddRange(selected.Where(p => p != null));

            _deletePersonCommand?.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Only the first settings entry counts. With none, the language falls back to English and,
        /// when showUniversity is true, any university view is removed.
        /// </summary>
        public async Task UpdateSettings(bool showUniversity)
        {
            var results = await _competitionHub.Invoke<GetCompetitionSettingsResponse>("GetCompetitionSettings", new Request());
            var settings = results.Settings?.FirstOrDefault();
            _additionalLanguage = settings?.AdditionalLanguage ?? AdditionalLanguage.English;
            RaisePropertyChanged(nameof(ShowAdditionalLanguage));


            if (!showUniversity) return;

            var region = RegionManager.Regions["PeopleTabRegion"];
            var universityView = region.Views.FirstOrDefault(o => o.GetType() == typeof(UniversityFieldsView));

            if (settings is null || settings.CompetitionType != CompetitionType.WinterUniversiade)
            {
                if (universityView != null) region.Remove(universityView);
            }
            else
            {
                // With no UniversityFieldsView in the region, universityView is null and
                // Contains(null) is false, so the view is registered; an existing one is not added
                // twice.
                if (!region.Views.Contains(universityView))
                    RegionManager.RegisterViewWithRegion("PeopleTabRegion", typeof(UniversityFieldsView));
            }
        }

        /// <summary>
        /// The new, unsaved wrapper is marked with modification indicator "N", appended to the list
        /// and selected, which publishes it through CompetitorSetEvent.
        /// </summary>
        private void AddPerson()
        {
            const string ModificationIndicatorNew = "N";
            var person = PersonWrapperFactory.Create(new PersonDto(), _additionalLanguage);
            person.ModificationIndicator = ModificationIndicatorNew;
            People.Add(person);
            SelectedPerson = person;
        }
        private async void DeletePerson()
        {
            // A distinct snapshot of the selection, so changes to _selectedPeople while awaiting
            // the hub do not alter this loop.
            var deletedPeople = _selectedPeople.Where(p => p != null).Distinct().ToList();
            if (deletedPeople.Count == 0)
                return;

            string question;
            // One person is named in the question; several are counted, so three selected rows
            // format the bulk question with 3.
            if (deletedPeople.Count == 1)
                question = string.Format(Properties.DeleteQuestion, deletedPeople[0].DisplayName);
            else
                question = string.Format(Properties.DeletePeopleBulkQuestion, deletedPeople.Count);

            if (!PrismMessageBox.AskUserConfirmation(Properties.Warning, question))
                return;

            // Each person to delete gets GlobalRegister(true) before any hub call; those that
            // survive and are still selected get GlobalRegister(false) back at the end.
            foreach (var item in deletedPeople)
                item.GlobalRegister(true);

            var notDeletedDueToParticipation = new List<(PersonWrapper person, IList<string> participation)>();
            var successfullyRemoved = new List<PersonWrapper>();

            foreach (var person in deletedPeople)
            {
                // Id 0 marks a person the server has no record of, so it is removed locally
                // without a hub call.
                if (person.Id == 0)
                {
                    People.Remove(person);
                    successfullyRemoved.Add(person);
                }
                else
                {
                    var result = await _peopleHub.Invoke<DeletePersonResponse>("DeletePerson",
                                                                               new DeletePersonRequest {Id = new ServiceContracts.Settings.Identifier {Id = person.Id}});

                    // A non-empty participation list means the hub kept the person, so the row
                    // stays and goes into the notification. For example, deleting three people
                    // where one has two participations removes two rows and shows one block: that
                    // name followed by its two participation lines.
                    if (result.Participations.Count > 0)
                        notDeletedDueToParticipation.Add((person, result.Participations));
                    else
                    {
                        PersonWrapperFactory.Dispose(person);
                        People.Remove(person);
                        successfullyRemoved.Add(person);
                    }
                }
            }

            if (notDeletedDueToParticipation.Count > 0)
            {
                var stringBuilder = new StringBuilder();
                foreach ((PersonWrapper person, IList<string> participation) in notDeletedDueToParticipation)
                {
                    stringBuilder.AppendLine(string.Format(Properties.AthleteAssignmentWarning, person.DisplayName, Environment.NewLine));

                    foreach (var participate in participation)
                        stringBuilder.AppendLine(participate);

                    stringBuilder.AppendLine();
                }

                // TrimEnd drops the blank line left after the last block.
                PrismMessageBox.ShowUserNotification(Properties.Information, stringBuilder.ToString().TrimEnd(), null);
            }

            foreach (var item in successfullyRemoved)
                _selectedPeople.Remove(item);

            _deletePersonCommand?.RaiseCanExecuteChanged();

            // If the shown person was deleted, selection moves to the first remaining row, or to
            // null when the list is now empty.
            if (SelectedPerson != null && successfullyRemoved.Contains(SelectedPerson))
                SelectedPerson = People.FirstOrDefault();

            foreach ((PersonWrapper person, IList<string> _) in notDeletedDueToParticipation)
                if (_selectedPeople.Contains(person))
                    person.GlobalRegister(false);

        }
        /// <summary>
        /// Disposes and clears the current rows, then requests pages of 10 until the hub returns an
        /// empty page; 23 people take calls at start indexes 0, 10, 20 and 30, and the last returns
        /// nothing.
        /// </summary>
        private async Task GetAllPeople()
        {
            foreach (var peopleItem in People)
                PersonWrapperFactory.Dispose(peopleItem);

            People.Clear();
            var version = ++_loadVersion;
            var request = new GetPeopleRequest
            {
                Options = new ListOptionDto
                {
                    Count = 10,
                    StartIndex = 0
                }
            };
            GetPeopleResponse response;
            do
            {
                response = await _peopleHub.Invoke<GetPeopleResponse>("GetPeople", request);
                // A newer GetAllPeople started during the await has already cleared the list and
                // raised _loadVersion, so this older load stops and rows from two loads are not
                // mixed.
                if (version != _loadVersion) return;

                foreach (var person in response.People.Select(personDto => PersonWrapperFactory.Create(personDto, _additionalLanguage)))
                    People.Add(person);

                request.Options.StartIndex += request.Options.Count;
            } while (response.People.Count > 0);

        }
        /// <summary>
        /// Maps the one-letter participation code to a category type; any other value, including
        /// null, gives null.
        /// </summary>
        private static CategoryTypeDto? GetCategoryType(string participation)
        {
            if (string.Equals(participation, "S"))
                return CategoryTypeDto.SoloIceDance;

            if (string.Equals(participation, "M"))
                return CategoryTypeDto.Men;

            if (string.Equals(participation, "W"))
                return CategoryTypeDto.Ladies;

            return null;
        }
        /// <summary>
        /// Returns true when the dialog was not confirmed, telling the caller to stop, and false
        /// with the file's text after OK or Yes. Read errors propagate to the caller.
        /// </summary>
        private static bool GetFileInformation(out string file)
        {
            var openFileDialog = new OpenFileDialog {DefaultExt = ".xml", ShowReadOnly = true};
            switch (openFileDialog.ShowDialog())
            {
                case DialogResult.OK:
                case DialogResult.Yes:
                    file = File.ReadAllText(openFileDialog.FileName);
                    return false;
                default:
                    file = "";
                    return true;
            }
        }
        private async void ImportPeople(ImportInformation? importInformation)
        {
            string file;
            try
            {
                // The try covers both the dialog and the file read; a failure shows a deferred
                // status and ends the import.
                if (GetFileInformation(out file))
                    return;
            }
            catch (Exception ex)
            {
                StatusBarHelper.ShowStatus($"Import failed: {ex.Message}", StatusBarDuration.Deferred, ProgressBarAppearance.Hidden);
                return;
            }
            // A null argument imports as PersonCompetitor.
            importInformation = importInformation ?? ImportInformation.PersonCompetitor;
            StatusBarHelper.ShowStatus("Importing People...");

            // The awaited task is the ContinueWith continuation. It reports success or failure on
            // the UI context and completes either way, so the reload below runs even when the hub
            // call failed.
            await _peopleHub.Invoke<Response>("ImportFromXml", new ImportFromXmlRequest
            {
                ImportXml = file,
                ImportInformation = importInformation.Value
            }).ContinueWith(t =>
                {
                    if (t.IsCanceled || t.IsFaulted)
                        StatusBarHelper.ShowStatus($"Import failed: {t.Exception?.InnerExceptions.FirstOrDefault()?.Message}",
                            StatusBarDuration.Keep, ProgressBarAppearance.Hidden);
                    else
                        StatusBarHelper.ShowStatus("Import done.", StatusBarDuration.Keep, ProgressBarAppearance.Hidden);
                }, TaskScheduler.FromCurrentSynchronizationContext());

            // Nations and clubs are reloaded only after a PersonCompetitor import.
            if (importInformation == ImportInformation.PersonCompetitor)
            {
                NationProvider.LoadNations();
                ClubProvider.LoadClubs();
            }
            await GetAllItems();
        }
        /// <summary>
        /// Sends the chosen XML to the legacy hub. A read or hub failure shows a deferred status
        /// and skips the reload, and a cancelled dialog does nothing.
        /// </summary>
        private async void ImportPlannedElementsAndMusic()
        {
            var openFileDialog = new OpenFileDialog { DefaultExt = ".xml", ShowReadOnly = true };
            switch (openFileDialog.ShowDialog())
            {
                case DialogResult.OK:
                case DialogResult.Yes:
                    StatusBarHelper.ShowStatus("Importing Planned Elements...");
                    try
                    {
                        var file = File.ReadAllText(openFileDialog.FileName);

                        await _isuCalcFsLegacyHub.Invoke<Response>("ImportFromIsuCalcFs", new ImportFromXmlRequest { ImportXml = file });
                    }
                    catch (Exception ex)
                    {
                        StatusBarHelper.ShowStatus($"Import failed: {ex.Message}", StatusBarDuration.Deferred, ProgressBarAppearance.Hidden);
                        return;
                    }

                    StatusBarHelper.ShowStatus("Import done.", StatusBarDuration.Keep, ProgressBarAppearance.Hidden);
                    await GetAllItems();
                    break;
                default: return;
            }
        }
        /// <summary>
        /// The argument is ignored; any reset marks the list for reload on the next OnNavigatedTo.
        /// </summary>
        private void OnModificationIndicatorUpdate(bool args) => _forceReload = true;
        /// <summary>
        /// Only a true payload triggers the reload.
        /// </summary>
        private async void OnUpdateCacheEvent(bool update)
        {
            if (!update)
                return;
            await GetAllItems();
        }
    }

}
