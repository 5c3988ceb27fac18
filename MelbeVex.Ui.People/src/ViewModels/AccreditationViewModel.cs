/*
 * Edits the accreditations of the selected competitor. It loads them, together with the
 * competition settings, through hub proxies and saves the whole list back in one request. A
 * CompetitorSetEvent switches the competitor: the save and cancel commands move from the old
 * competitor to the new one, then settings load before accreditations. Every wrapper's
 * PropertyChanged feeds IsDirty, and IsDirty gates both commands. A CompetitorSavedEvent writes
 * the new id into the competitor and runs a pending save, so accreditations entered before the
 * competitor existed are stored once it has an id. _loadVersion lets only the latest load fill the
 * list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using Prism.Events;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Permissions;
using MelbeVex.Ui.People.ViewModels.People;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Accreditation;
using ServiceContracts.Events;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.People.ViewModels
{
    public class AccreditationViewModel : ViewModelBase, ICompetitorViewModel
    {
        #region Private fields
        /// <summary>
        /// Used for GetAccreditations and SaveAccreditations; the competition settings come from
        /// _competitionOnlyHub instead.
        /// </summary>
        private readonly IHubProxy _accreditationHub;
        private readonly IHubProxy _competitionOnlyHub;
        private readonly IPermissionProvider _permissionProvider;
        private readonly IAsyncCommand _save;
        private readonly IAsyncCommand _cancel;
        /// <summary>
        /// The competitor whose accreditations are shown, or null; while set, it also holds the
        /// save and cancel commands.
        /// </summary>
        private ICompetitor _competitor;
        private bool _isDirty;
        /// <summary>
        /// Bumped by each accreditation load and by switching to a competitor without an id; a load
        /// whose captured value no longer matches drops its response. Example: a load for
        /// competitor A takes 1, then a switch to B starts a load taking 2, so A's reply arriving
        /// later sees 1 != 2 and is discarded.
        /// </summary>
        private int _loadVersion;
        /// <summary>
        /// Code-to-label pairs copied into MainFunctionTypes by CreateWrapper; the empty key lets
        /// an accreditation carry no main function, shown as None.
        /// </summary>
        private readonly IDictionary<string, string> _mainFunctionTypes = new Dictionary<string, string>
        {
            { "AA01", "Athlete" },
            { "JU", "Judge" },
            { "RE", "Referee" },
            { "TCH_SPC", "Technical Specialist" },
            { "AST_TSP", "Assistant Technical Specialist" },
            { "TCH_CTR", "Technical Controller" },
            { "DOP", "Data Operator" },
            { "ROP", "Replay Operator" },
            { "MEDIC", "Medical Advisor" },
            { "IF_REP", "IF Representative" },
            { "TCH_DEL", "Technical Delegate" },
            { "COACH", "Coach" },
            { "CHOR", "Choreographer" },
            { "OAC", "Official Assessment Commission" },
            { "", "None" }
        };
        #endregion

        #region Public properties
        /// <summary>
        /// Holds wrappers made by CreateWrapper; each one is subscribed for dirty tracking and
        /// should leave through RemoveWrapper so that subscription is undone.
        /// </summary>
        public ObservableCollection<AccreditationWrapper> Accreditations { get; }

        /// <summary>
        /// Must be set before any accreditation is loaded or added, since CreateWrapper and
        /// RemoveWrapper call it without a null check.
        /// </summary>
        public IAccreditationWrapperFactory AccreditationWrapperFactory { get; set; }

        public ObservableCollection<CompetitionSettingsDto> CompetitionSettings { get; }

        /// <summary>
        /// Both commands' CanExecute read this, so saving and cancelling are possible only after a
        /// change.
        /// </summary>
        public bool IsDirty
        {
            get => _isDirty;
            set
            {
                _isDirty = value;
                RaisePropertyChanged();
            }
        }

        public ObservableCollection<MainFunctionDto> MainFunctionTypes { get; }

        public AccreditationWrapper SelectedAccreditation { get; set; }

        /// <summary>
        /// True only for Person competitors; SetCompetitor raises its change only when a competitor
        /// with an id is set.
        /// </summary>
        public virtual bool ShowMainFunctionId => _competitor?.Type == CompetitorType.Person;
        #endregion

        #region Constructor
        public AccreditationViewModel(IServiceFactory factory, IEventAggregator eventAggregator, IPermissionProvider permissionProvider)
        {
            _accreditationHub = factory.GetAccreditationHub();
            _competitionOnlyHub = factory.GetCompetitionOnlyHub();

            _permissionProvider = permissionProvider;

            // Cancel reloads from the server instead of undoing edits one by one.
            _save = new AsyncCommand(SaveAccreditations, () => IsDirty);
            _cancel = new AsyncCommand(Cancel, () => IsDirty);

            Accreditations = new ObservableCollection<AccreditationWrapper>();
            CompetitionSettings = new ObservableCollection<CompetitionSettingsDto>();
            MainFunctionTypes = new ObservableCollection<MainFunctionDto>();

            // These subscriptions last for the view model's lifetime; nothing here unsubscribes
            // them.
            eventAggregator.GetEvent<CompetitorSetEvent>().Subscribe(SetCompetitor);
            eventAggregator.GetEvent<CompetitorSavedEvent>().Subscribe(SetCompetitorId);

        }
        #endregion

        #region Public methods
        /// <summary>
        /// Each wrapper is unhooked and handed back to the factory before the list empties, so
        /// discarded wrappers no longer mark this view model dirty.
        /// </summary>
        public void Clear()
        {
            foreach (var accreditation in Accreditations)
            {
                RemoveWrapper(accreditation);
            }

            Accreditations.Clear();
        }

        public async void SetCompetitor(ICompetitor competitor)
        {
            // The commands are unregistered from the previous competitor before being registered
            // on the new one, so only the current competitor holds them.
            _competitor?.UnregisterCommands(_save, _cancel);
            _competitor = competitor;
            _competitor?.RegisterCommands(_save, _cancel);

            // A competitor with id 0 has not been saved yet, so there is nothing to load and the
            // list is emptied instead.
            if (competitor != null && competitor.CompetitorIdentifier.Id > 0)
            {
                RaisePropertyChanged(() => ShowMainFunctionId);
                // Settings come first because the accreditations name their competition setting, and
                // a new accreditation takes the first one as its default SettingsId.
                await LoadSettings();
                await LoadAccreditations();
            }
            else
            {
                // A load still running for the previous competitor must not fill this list.
                _loadVersion++;
                Clear();
            }
        }
        #endregion

        #region Helper methods
        [Command]
        public void AddAccreditation()
        {
            // A new accreditation starts in the first competition setting, or 0 when there are no
            // settings.
            var newAccreditation = CreateWrapper(new AccreditationDto { SettingsId = CompetitionSettings.Count > 0 ? CompetitionSettings.First().SettingsId.Id : 0 });
            Accreditations.Add(newAccreditation);
            SelectedAccreditation = newAccreditation;
            // Adding a row changes no wrapper property, so the dirty flag is set here explicitly
            // to enable save and cancel.
            SetDirty();
        }

        [Command]
        public void DeleteAccreditation()
        {
            // Acts on SelectedAccreditation: the row is unhooked and disposed before it leaves the
            // list, and the next save sends the list without it.
            RemoveWrapper(SelectedAccreditation);
            Accreditations.Remove(SelectedAccreditation);
            SelectedAccreditation = null;
            SetDirty();
        }

        /// <summary>
        /// Discards all edits, including added and deleted rows, by reloading the saved list;
        /// LoadAccreditations then resets IsDirty.
        /// </summary>
        private async Task Cancel()
        {
            Clear();
            await LoadAccreditations();
        }

        /// <summary>
        /// Besides wrapping the DTO and wiring dirty tracking, it rebuilds MainFunctionTypes on
        /// every call, so the choices are filled once at least one accreditation has been created.
        /// </summary>
        private AccreditationWrapper CreateWrapper(AccreditationDto responseAccreditation)
        {
            var accreditation = AccreditationWrapperFactory.Create(responseAccreditation);

            if (accreditation is INotifyPropertyChanged accreditationNotify)
            {
                accreditationNotify.PropertyChanged += RaisePropertyChanged;
            }

            MainFunctionTypes.Clear();
            // Outside Tech user mode the OAC entry is removed from the field itself, so it stays
            // absent for this instance from then on.
            if (_permissionProvider.UserMode != UserModeDto.Tech)
            {
                _mainFunctionTypes.Remove("OAC");
            }
            foreach (var keyValuePair in _mainFunctionTypes)
            {
                MainFunctionTypes.Add(new MainFunctionDto { Description = keyValuePair.Value, Value = keyValuePair.Key });
            }
            return accreditation;
        }

        private async Task LoadAccreditations()
        {
            Clear();
            // The captured version is compared after the await; Clear runs first, so even a
            // discarded load leaves the list empty rather than showing the previous competitor's
            // rows.
            var version = ++_loadVersion;

            if (_competitor == null || _competitor.CompetitorIdentifier.Id == 0)
            {
                return;
            }

            var request = new GetAccreditationsRequest
            {
                Identifier = _competitor.CompetitorIdentifier,
                CompetitorType = _competitor.Type
            };

            var response = await _accreditationHub.Invoke<GetAccreditationResponse>("GetAccreditations", request);
            if (version != _loadVersion)
            {
                return;
            }

            // Wrappers are created only after the version check, so a dropped response never
            // subscribes any wrapper.
            foreach (var accreditation in response.Accreditations.Select(CreateWrapper))
            {
                Accreditations.Add(accreditation);
            }

            // Freshly loaded rows match the server, so save and cancel are disabled again.
            ResetDirty();
        }

        /// <summary>
        /// Replaces CompetitionSettings with the server's list; AddAccreditation reads its first
        /// entry as the default for new rows.
        /// </summary>
        private async Task LoadSettings()
        {
            CompetitionSettings.Clear();

            var response = await _competitionOnlyHub.Invoke<GetCompetitionSettingsResponse>("GetCompetitionSettings", new Request());
            foreach (var competitionSetting in response.Settings)
            {
                CompetitionSettings.Add(competitionSetting);
            }

        }

        /// <summary>
        /// Shared handler for every wrapper's PropertyChanged; a change to any property of any row
        /// marks the list dirty, whatever the property name.
        /// </summary>
        private void RaisePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsDirty = true;
        }

        private void RemoveWrapper(AccreditationWrapper accreditationWrapper)
        {
            if (accreditationWrapper is INotifyPropertyChanged accreditationNotify)
            {
                accreditationNotify.PropertyChanged -= RaisePropertyChanged;
            }

            AccreditationWrapperFactory.Dispose(accreditationWrapper);
        }

        private void ResetDirty()
        {
            IsDirty = false;
        }

        /// <summary>
        /// Sends every row in one request, cast to AccreditationDto because each wrapper derives
        /// from it. A competitor with id 0 is skipped and stays dirty until SetCompetitorId
        /// supplies an id.
        /// </summary>
        private async Task SaveAccreditations()
        {
            if (_competitor.CompetitorIdentifier.Id == 0)
            {
                return;
            }

            var request = new SaveAccreditationsRequest
            {
                CompetitorId = _competitor.CompetitorIdentifier.Id,
                Accreditations = Accreditations.Cast<AccreditationDto>().ToList(),
                Type = _competitor.Type
            };

            await _accreditationHub.Invoke("SaveAccreditations", request);

            ResetDirty();

            // SaveAccreditations is only used in competitors, therefore the following code to untainted wrapper.
            if (_competitor is PersonWrapper person)
            {
                // The person mirrors the first accreditation only, or gets nulls when the list is
                // empty; its IsDirty is then cleared so the copied values do not leave it flagged
                // dirty.
                person.AccreditationId = Accreditations.FirstOrDefault()?.AccreditationId;
                person.MainFunctionId = Accreditations.FirstOrDefault()?.MainFunctionId;
                person.AccreditationStatus = Accreditations.FirstOrDefault()?.AccreditationStatus;
                person.IsDirty = false;
            }
        }

        /// <summary>
        /// Handles CompetitorSavedEvent: once a new competitor receives its id, a pending save runs
        /// through the command, whose CanExecute rechecks IsDirty.
        /// </summary>
        private void SetCompetitorId(CompetitorSavedEventArgs args)
        {
            _competitor.CompetitorIdentifier.Id = args.CompetitorId;
            if (_save.CanExecute(null))
            {
                _save.Execute(null);
            }
        }

        private void SetDirty()
        {
            IsDirty = true;
        }
        #endregion
    }
}
