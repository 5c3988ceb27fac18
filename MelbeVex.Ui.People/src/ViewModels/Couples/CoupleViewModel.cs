/*
 * Drives the couples screen. It loads couples page by page from the couple hub into the Couples
 * collection and tracks the rows selected in the grid. On construction it installs add, delete and
 * import handlers into the shared global actions view model. Selecting a couple moves the global
 * save and cancel registration from the old wrapper to the new one, and publishes a competitor
 * event with a category type taken from the couple's participation. Navigating in clears the
 * selection, shows the couple actions, reloads the couples and fills the people cache if it is
 * empty; navigating out unregisters the selected couple and removes the actions again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Properties;
using MelbeVex.Ui.People.ViewModels.People;
using Prism.Events;
using Prism.Regions;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Couples;
using ServiceContracts.Events.Categories;
using ServiceContracts.SignalR;

// ReSharper disable once CheckNamespace
namespace MelbeVex.Ui.People.ViewModels.Couples
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public class CoupleViewModel : ViewModelBase, INavigationAware, ICoupleCache
    {
        /// <summary>
        /// Kept so that selection changes can refresh whether Delete is enabled. Only the
        /// four-argument constructor creates it, so the calls on it are null-conditional.
        /// </summary>
        private readonly DelegateCommand _deleteCoupleCommand;
        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _isuCalcFsLegacyHub;
        private readonly IPeopleCache _peopleCache;
        private readonly IHubProxy _teamHub;

        /// <summary>
        /// Rows currently selected in the grid. Delete works on these rows, not on SelectedCouple.
        /// </summary>
        private readonly List<CoupleWrapper> _selectedCouples = new List<CoupleWrapper>();
        /// <summary>
        /// Incremented by each reload. A paging loop that sees a newer value stops, so an older
        /// reload never appends to the list that a newer one is building.
        /// </summary>
        private int _loadVersion;

        public ICommand CommandAssignPerson { get; }
        public ObservableCollection<CoupleWrapper> Couples { get; }
        public ICoupleWrapperFactory CoupleWrapperFactory { get; set; }

        public bool IgnoreGender
        {
            get => GetProperty(() => IgnoreGender);
            set => SetProperty(() => IgnoreGender, value);
        }

        /// <summary>
        /// Reads straight from the shared people cache, so assigning a person uses the same list
        /// that the people screen loads.
        /// </summary>
        public ObservableCollection<PersonWrapper> People => _peopleCache.People;

        public IPrismMessageBox PrismMessageBox { get; set; }
        public IRegionManager RegionManager { get; set; }

        public CoupleWrapper SelectedCouple
        {
            get => GetProperty(() => SelectedCouple);
            set
            {
                // The old couple is unregistered before the value changes and the new one is
                // registered after it. This leaves only the current couple's save and cancel in
                // the global composites.
                SelectedCouple?.GlobalRegister(true);

                SetProperty(() => SelectedCouple, value);

                SelectedCouple?.GlobalRegister();

                // publish that another Couple has been selected
                var categoryTypeDto = GetCategoryType(value?.Participation);

                // The category type is set on the event object itself just before publishing, so
                // subscribers read it together with the couple in the payload.
                var eventInformation = _eventAggregator.GetEvent<CompetitorSetEvent>();

                eventInformation.CategoryTypeDto = categoryTypeDto;
                eventInformation.Publish(value);

                RaisePropertyChanged();
            }
        }

        public PersonWrapper SelectedSavePerson
        {
            get => GetProperty(() => SelectedSavePerson);
            set => SetProperty(() => SelectedSavePerson, value);
        }

        public IStatusBarHelper StatusBarHelper { get; set; }

        /// <summary>
        /// Sets up the hubs, the assign command and the empty collection. It does not subscribe to
        /// events or wire the global actions, and it leaves _eventAggregator null, which the
        /// selection setter and the navigation handlers use.
        /// </summary>
        public CoupleViewModel(IServiceFactory factory, IPeopleCache peopleCache)
        {
            _peopleCache = peopleCache;
            _teamHub = factory.GetCoupleHub();
            _isuCalcFsLegacyHub = factory.GetIsuCalcFsLegacyHub();

            CommandAssignPerson = new AutoCanExecuteCommand(HandleAssignPerson);

            Couples = new ObservableCollection<CoupleWrapper>();
        }

        /// <summary>
        /// Subscribes to cache updates and installs this view model's handlers as the global add,
        /// delete and import commands. Delete is enabled only while at least one grid row is
        /// selected.
        /// </summary>
        public CoupleViewModel(IServiceFactory factory, IPeopleCache peopleCache, IEventAggregator eventAggregator, ICoupleGlobalActionsViewModel coupleGlobalActionsViewModel) : this(factory, peopleCache)
        {
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<UpdateCacheEvent>().Subscribe(OnUpdateCacheEvent);

            coupleGlobalActionsViewModel.AddCouple = new DelegateCommand(AddCouple);
            _deleteCoupleCommand = new DelegateCommand(DeleteCouple, () => _selectedCouples.Count > 0);
            coupleGlobalActionsViewModel.Delete = _deleteCoupleCommand;
            coupleGlobalActionsViewModel.ImportCouple = new DelegateCommand<ImportInformation?>(ImportCouples);
            coupleGlobalActionsViewModel.ImportPlannedElementsAndMusic = new DelegateCommand(ImportPlannedElementsAndMusic);
        }

        public async Task GetAllItems()
        {
            // Old wrappers are disposed through the factory before the list is cleared.
            foreach (var couple in Couples)
                CoupleWrapperFactory.Dispose(couple);

            Couples.Clear();
            var version = ++_loadVersion;

            // Pages of 20 are requested starting at index 0.
            var request = new GetCouplesRequest { Options = new ListOptionDto { Count = 20, StartIndex = 0 } };

            GetCouplesResponse response;
            do
            {
                response = await _teamHub.Invoke<GetCouplesResponse>("GetCouples", request);
                // A reload that started during the await has already raised _loadVersion. In that
                // case this loop stops without adding anything.
                if (version != _loadVersion) return;
                foreach (var couple in response.Couples.Select(coupleDto => CoupleWrapperFactory.Create(coupleDto)))
                    Couples.Add(couple);

                // The start index advances by the page size, 0, 20, 40 and so on. The loop ends
                // only on an empty page: 45 couples come back as 20, 20 and 5, then a fourth call
                // at 60 returns nothing.
                request.Options.StartIndex += request.Options.Count;
            } while (response.Couples.Count > 0);
        }

        /// <summary>
        /// Returning true lets the region reuse this instance for any navigation request to the
        /// view.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }


        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // SelectedCouple itself is kept here; OnNavigatedTo sets it to null on the next visit.
            SelectedCouple?.GlobalRegister(true);

            UpdateCouplesGridSelection(new CoupleWrapper[] { });
            _eventAggregator.GetEvent<SubViewsActivateEvent>().Publish(false);
            NavigationHelper.RemoveGlobalActions(RegionManager);
        }

        public async void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Setting null goes through the setter, so any previous couple is unregistered and a
            // null competitor is published.
            SelectedCouple = null;

            UpdateCouplesGridSelection(new CoupleWrapper[] { });
            RegionManager.RequestNavigate("GlobalActionsRegion", "CoupleGlobalActionsView");
            _eventAggregator.GetEvent<SubViewsActivateEvent>().Publish(true);

            await GetAllItems();
            // People are fetched only when the shared cache is empty, so coming back to this view
            // does not reload them.
            if (_peopleCache.People.Count == 0)
                await _peopleCache.GetAllItems();
        }

        /// <summary>
        /// Replaces the selection with the non-null entries of selected; a null or empty argument
        /// clears it. Raising CanExecuteChanged is what turns the Delete button on or off.
        /// </summary>
        public void UpdateCouplesGridSelection(IReadOnlyList<CoupleWrapper> selected)
        {
            _selectedCouples.Clear();
            if (selected != null && selected.Count > 0)
                _selectedCouples.AddRange(selected.Where(c => c != null));

            _deleteCoupleCommand?.RaiseCanExecuteChanged();
        }

        private void AddCouple()
        {
            // A new couple starts from an empty DTO and the "N" indicator. Selecting it registers
            // its save and cancel with the global commands.
            var item = CoupleWrapperFactory.Create(new CoupleDto());
            item.ModificationIndicator = "N";
            Couples.Add(item);
            SelectedCouple = item;
        }

        private async void DeleteCouple()
        {
            // Distinct keeps a wrapper that was selected twice from being processed twice.
            var couples = _selectedCouples.Where(c => c != null).Distinct().ToList();

            if (couples.Count == 0)
                return;

            // A single couple is named in the question. Several couples are counted instead, so
            // three selected couples give the bulk question with 3.
            var message = couples.Count == 1
                ? string.Format(Properties.DeleteQuestion, couples[0].DisplayName)
                : string.Format(Properties.DeleteCouplesBulkQuestion, couples.Count);

            if (!PrismMessageBox.AskUserConfirmation(Properties.Warning, message))
                return;

            var notDeletedDueToParticipation = new List<(CoupleWrapper couple, IList<string> participations)>();
            var successfullyRemoved = new List<CoupleWrapper>();

            foreach (var couple in couples)
            {
                // A couple with Id 0 is only removed from the list and is never sent to the hub.
                if (couple.Id == 0)
                {
                    Couples.Remove(couple);
                    successfullyRemoved.Add(couple);
                    continue;
                }

                // Saved couples are deleted one at a time, each awaited before the next.
                var response = await _teamHub.Invoke<DeleteCoupleResponse>("DeleteCouple", new DeleteCoupleRequest { Couple = couple });

                // A non-empty list of participations means the server kept the couple. It stays in
                // the list and is reported below.
                if (response.Participations.Count > 0)
                {
                    notDeletedDueToParticipation.Add((couple, response.Participations));
                }
                else
                {
                    CoupleWrapperFactory.Dispose(couple);
                    Couples.Remove(couple);
                    successfullyRemoved.Add(couple);
                }
            }

            // All refusals go into one notice: each couple's warning line, then its participations
            // one per line, then a blank line between couples. The trailing blank lines are
            // trimmed.
            if (notDeletedDueToParticipation.Count > 0)
            {
                var warningMessage = new System.Text.StringBuilder();

                foreach (var item in notDeletedDueToParticipation)
                {
                    warningMessage.AppendLine(string.Format(Properties.AthleteAssignmentWarning, item.couple.DisplayName, Environment.NewLine));
                    foreach (var participation in item.participations)
                        warningMessage.AppendLine(participation);

                    warningMessage.AppendLine();
                }

                PrismMessageBox.ShowUserNotification(Properties.Information, warningMessage.ToString().TrimEnd());
            }

            // Only removed couples leave the selection, so couples that were refused stay
            // selected.
            foreach (var removed in successfullyRemoved)
                _selectedCouples.Remove(removed);

            _deleteCoupleCommand?.RaiseCanExecuteChanged();

            // If the selected couple was removed, the selection moves to the first remaining
            // couple, or to null when the list is empty.
            if (SelectedCouple != null && successfullyRemoved.Contains(SelectedCouple))
                SelectedCouple = Couples.FirstOrDefault();
        }

        /// <summary>
        /// "P" maps to Pairs and "I" to IceDance. Any other value, including null, gives null.
        /// </summary>
        private static CategoryTypeDto? GetCategoryType(string participation)
        {
            if (string.Equals(participation, "P"))
                return CategoryTypeDto.Pairs;

            return string.Equals(participation, "I") ? CategoryTypeDto.IceDance : (CategoryTypeDto?)null;
        }

        private void HandleAssignPerson()
        {
            // Nothing happens without a chosen person, and the call is skipped when no couple is
            // selected.
            if (SelectedSavePerson == null)
                return;

            SelectedCouple?.SetPerson(SelectedSavePerson, IgnoreGender);
        }

        private async void ImportCouples(ImportInformation? importInformation)
        {
            var openFileDialog = new OpenFileDialog { DefaultExt = ".xml", ShowReadOnly = true };

            var result = openFileDialog.ShowDialog();
            // Only OK or Yes from the file dialog continue; any other result does nothing.
            switch (result)
            {
                case DialogResult.OK:
                case DialogResult.Yes:
                    // A missing import option becomes ImportInformation.None before it is sent.
                    importInformation = importInformation ?? ImportInformation.None;
                    StatusBarHelper.ShowStatus("Importing Couples...", StatusBarDuration.Keep, ProgressBarAppearance.Indeterminate);

                    string xml;
                    try
                    {
                        // A file that cannot be read shows a failure status and stops before any
                        // hub call.
                        xml = File.ReadAllText(openFileDialog.FileName);
                    }
                    catch (Exception ex)
                    {
                        StatusBarHelper.ShowStatus($"Import failed: {ex.Message}", StatusBarDuration.Deferred, ProgressBarAppearance.Hidden);
                        return;
                    }
                    // The continuation runs on the UI context and reports success or failure.
                    // Awaiting the continuation rather than the hub call means a failed import
                    // does not throw here, so the reload below still runs.
                    await _teamHub.Invoke<Response>("ImportFromXml", new ImportFromXmlRequest { ImportXml = xml, ImportInformation = importInformation.Value })
                        .ContinueWith(HandleImportCompleted, TaskScheduler.FromCurrentSynchronizationContext());

                    await GetAllItems();
                    break;
            }
        }

        private async void ImportPlannedElementsAndMusic()
        {
            // This follows the same dialog flow as ImportCouples but sends the file to the legacy
            // hub without an import option. Here the read and the hub call share one try block.
            var openFileDialog = new OpenFileDialog { DefaultExt = ".xml", ShowReadOnly = true };

            var result = openFileDialog.ShowDialog();
            switch (result)
            {
                case DialogResult.OK:
                case DialogResult.Yes:
                    StatusBarHelper.ShowStatus("Importing Planned Elements and Music...", StatusBarDuration.Keep, ProgressBarAppearance.Indeterminate);

                    try
                    {
                        var xml = File.ReadAllText(openFileDialog.FileName);
                        // A failure here skips the done message and the reload, and shows the
                        // failure status instead.
                        await _isuCalcFsLegacyHub.Invoke<Response>("ImportFromIsuCalcFs", new ImportFromXmlRequest { ImportXml = xml });
                    }
                    catch (Exception ex)
                    {
                        StatusBarHelper.ShowStatus($"Import failed: {ex.Message}", StatusBarDuration.Deferred, ProgressBarAppearance.Hidden);
                        return;
                    }

                    StatusBarHelper.ShowStatus("Import done.", StatusBarDuration.Deferred, ProgressBarAppearance.Visible);

                    await GetAllItems();
                    break;
            }
        }

        private async void OnUpdateCacheEvent(bool update)
        {
            // Only a true flag reloads the couples; false is ignored.
            if (update)
            {
                await GetAllItems();
            }
        }

        private void HandleImportCompleted(Task<Response> t)
        {
            // A cancelled task carries no exception, so its message ends after "Import failed: ".
            // A faulted task shows the message of its first inner exception.
            if (t.IsCanceled || t.IsFaulted)
                StatusBarHelper.ShowStatus("Import failed: " + t.Exception?.InnerExceptions.FirstOrDefault()?.Message, StatusBarDuration.Deferred, ProgressBarAppearance.Visible);
            else
                StatusBarHelper.ShowStatus("Import done.", StatusBarDuration.Deferred, ProgressBarAppearance.Visible);
        }
    }
}
