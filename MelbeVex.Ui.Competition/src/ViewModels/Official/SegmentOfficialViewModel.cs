/*
 * Manages which officials fill the placeholder slots of one segment. On entering the view it
 * fetches the segment's details and takes the competition and its additional language from the
 * navigation parameters. It also publishes events that show the global actions and activate sub
 * views, and subscribes to tree selection changes; leaving the view reverses these steps. Loading
 * first builds empty slots from the server's placeholder list and then fills them with the saved
 * officials. Assigning writes the selected person into the selected slot and moves the selection
 * on. Saving, copying and the ISU call all send only the assigned slots, each with its official's
 * type forced to the slot's type.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using DevExpress.Mvvm.DataAnnotations;
using ServiceContracts;
using ServiceContracts.Athletes;
using ServiceContracts.Events;
using ServiceContracts.Events.Officials;
using ServiceContracts.Settings;
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Infrastructure.Properties;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.SignalR;
using ICompetitor = MelbeVex.Ui.Infrastructure.ICompetitor;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using AutoMapper;
using ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.Competition.ViewModels.Official
{
    using Properties = MelbeVex.Ui.Infrastructure.Properties.Properties;

    public class SegmentOfficialViewModel
        : OfficialsViewModelBase<SegmentOfficialDto>
    {
        /// <summary>
        /// Competition hub used for the placeholder and official loads, the save, both copy
        /// operations and the ISU call.
        /// </summary>
        private readonly IHubProxy _competitionHub;

        private readonly IHubProxy _segmentHub;

        /// <summary>
        /// Passed to every official wrapper the factory creates. It stays English until a
        /// competition arrives through navigation.
        /// </summary>
        private AdditionalLanguage _additionalLanguage;

        /// <summary>
        /// Awaiter of the current people load, kept so LoadPeopleFromDatabase can attach the
        /// restart continuation to it.
        /// </summary>
        private TaskAwaiter _awaiter;

        /// <summary>
        /// Replaced for each people load in LoadPeopleAsync and cancelled when a new load is
        /// requested while one is still running.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;

        /// <summary>
        /// People load in progress. LoadPeopleAsync replaces it with its own inner task, so later
        /// checks follow that inner load rather than the outer method.
        /// </summary>
        private Task _currentTask;

        /// <summary>
        /// Set from the navigation parameters and cleared on a segment tree change. While it is
        /// null, LoadPeopleAsync only empties People.
        /// </summary>
        private CompetitionDto _selectedCompetition;

        private SegmentOfficialWrapper _selectedPlaceHolder;

        /// <summary>
        /// Supplies the SegmentId of every load, save and copy request. It is null after a tree
        /// selection change until the next navigation sets it.
        /// </summary>
        private SegmentDetailDto _selectedSegment;

        /// <summary>
        ///     Liste mit den Platzhaltern für die Offizellen des gewählten Segmentes.
        /// </summary>
        public ObservableCollection<SegmentOfficialWrapper> OfficialPlaceHolder { get; set; }

        /// <summary>
        ///     Nachricht an den Anwender.
        /// </summary>
        public IPrismMessageBox PrismMessageBox { get; set; }

        /// <summary>
        ///     Fabrik zum Erstellen von SegmentOfficialWrappern.
        /// </summary>
        public ISegmentOfficialWrapperFactory SegmentOfficialWrapperFactory { get; set; }

        /// <summary>
        /// Each assignment, including null, raises the change notification and then rebuilds the
        /// official wrapper. Every selection change therefore starts a fresh person lookup.
        /// </summary>
        public SegmentOfficialWrapper SelectedPlaceHolder
        {
            get => _selectedPlaceHolder;
            set
            {
                _selectedPlaceHolder = value;
                RaisePropertyChanged();

                CreateOfficialWrapper();
            }
        }

        /// <summary>
        ///     Konstruktor für "SegmentOfficialViewModel".
        /// </summary>
        /// <param name="factory">Factory welches für das erstellen von Hubs zuständig ist.</param>
        /// <param name="globalActions">Globale Aktionen.</param>
        /// <param name="eventAggregator">Verwaltung der Events.</param>
        public SegmentOfficialViewModel(
            IServiceFactory factory,
            IOfficialGlobalActionsViewModel globalActions,
            IEventAggregator eventAggregator) : base(factory, globalActions, eventAggregator)
        {
            // signalR
            _competitionHub = factory.GetCompetitionHub();
            _segmentHub = factory.GetSegmentHub();

            _additionalLanguage = AdditionalLanguage.English;

            ShowFunctionColumn = true;

            OfficialPlaceHolder = new ObservableCollection<SegmentOfficialWrapper>();

            // Assign may run only while a slot is selected, because OnAssignToPlaceHolder writes
            // into SelectedPlaceHolder without a null check.
            CommandAssign = new AutoCanExecuteCommand(OnAssignToPlaceHolder, () => SelectedPlaceHolder != null);
            // Unassign gets the row's slot as its command parameter, so it can clear a slot other
            // than the selected one.
            CommandUnassign = new DelegateCommand<SegmentOfficialWrapper>(OnUnAssignFromPlaceHolder);

            // A slot whose NationIsIsu is toggled publishes this event, and the view is marked
            // dirty so the flag gets saved.
            eventAggregator.GetEvent<NationIsIsuSetEvent>().Subscribe(
                _ =>
                {
                    SetDirty(true);
                });
        }

        /// <summary>
        ///     Segmentspezifische Offizielle aus der DataBase laden.
        /// </summary>
        /// <returns></returns>
        public override async Task<IList<SegmentOfficialDto>> LoadOfficialsFromDataBase()
        {
            // Empty slots must exist before the saved officials are fetched, so that
            // FillPlaceHolder can match each official to a slot of its type and index.
            var placeHolderResponse = await _competitionHub.Invoke<GetSegmentOfficialsPlaceholderResponse>(
                                          "GetSegmentOfficialsPlaceholder",
                                          new GetSegmentOfficialsPlaceholderRequest
                                          {
                                              SegmentId = _selectedSegment.Id
                                          });

            // PreparePlaceHolder clears the collection first, so assignments from an earlier load
            // are dropped.
            PreparePlaceHolder(placeHolderResponse.Officials);

            var request = new GetSegmentOfficialsRequest
                          {
                              SegmentId = _selectedSegment.Id
                          };

            var response =
                await _competitionHub.Invoke<GetSegmentOfficialsResponse>("GetSegmentOfficials", request);

            FillPlaceHolder(response.Officials);

            // The raw server list is returned; the slots filled just above are a side effect.
            return response.Officials;
        }

        /// <summary>
        ///     Das Abfeuern eines Global-Events beim verlassen der View.
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedFrom(
            NavigationContext navigationContext)
        {
            // Hides the global actions, stops listening for tree changes and deactivates sub views
            // before the base class handles leaving.
            EventAggregator.GetEvent<GlobalActionJudgeSegmentOfficialEvent>()
                .Publish(GlobalActionJudgeSegmentOfficialEventSwitch.Hidden);
            EventAggregator.GetEvent<TreeViewSelectionChangedEvent>()
                .Unsubscribe(OnTreeViewSelectionChanged);
            EventAggregator.GetEvent<SubViewsActivateEvent>().Publish(false);
            base.OnNavigatedFrom(navigationContext);
        }

        /// <summary>
        ///     Das Abfeuern eines Global-Event beim betreten der View.
        /// </summary>
        /// <param name="navigationContext"></param>
        public override async void OnNavigatedTo(
            NavigationContext navigationContext)
        {
            // If the parameter is missing or of another type, the segment and competition from the
            // previous visit stay in place.
            var args = navigationContext.Parameters[nameof(SelectedCompetitionTreeItemChangedArgs)];

            if (args is SelectedCompetitionTreeItemChangedArgs eventArgs)
            {
                // Only the Id of the segment in the arguments is used; the full details come from
                // the segment hub.
                var response = await _segmentHub.Invoke<GetSegmentDetailsResponse>(
                                   "GetSegmentDetailsById",
                                   new SegmentRequest
                                   {
                                       Segment = new Identifier
                                                 {
                                                     Id = eventArgs.SelectedSegment.Id
                                                 }
                                   });
                _selectedSegment = response.SegmentDetail;
                _selectedCompetition = eventArgs.SelectedCompetition;

                _additionalLanguage = _selectedCompetition.AdditionalLanguage;
            }

            // The method is async void, so these events and the base call run only after the
            // segment details have arrived.
            EventAggregator.GetEvent<GlobalActionJudgeSegmentOfficialEvent>()
                .Publish(GlobalActionJudgeSegmentOfficialEventSwitch.Show);
            EventAggregator.GetEvent<SubViewsActivateEvent>().Publish(true);
            EventAggregator.GetEvent<TreeViewSelectionChangedEvent>()
                .Subscribe(OnTreeViewSelectionChanged);

            base.OnNavigatedTo(navigationContext);
        }

        /// <summary>
        ///     Segmentspezifische Offizielle Speichern.
        /// </summary>
        /// <returns></returns>
        public override async Task SaveOfficials()
        {
            // Assigned slots only; OnAssignOfficialType overwrites each official's type with its
            // slot's type before the DTO is sent.
            var list = OfficialPlaceHolder.Where(p => p.IsAssigned)
                .Select(OnAssignOfficialType)
                .Select(p => p.Official)
                .ToList<SaveSegmentOfficial>();

            var request = new SaveSegmentOfficialsRequest
                          {
                              SegmentId = _selectedSegment.Id,
                              Officials = list
                          };

            // The dirty flag is cleared before the call and set again if the server reports
            // errors, together with a warning. An empty list is still sent here, unlike in the
            // copy methods.
            SetDirty(false);

            var response = await _competitionHub.Invoke<Response>("SaveSegmentOfficials", request);

            if (response.HasErrors)
            {
                SetDirty(true);

                PrismMessageBox.ShowUserNotification(Properties.Warning, response.ErrorMessage);
            }
        }

        /// <summary>
        ///     Kopiert eine Liste an Offiziellen in alle Segmente,
        ///     die die selbe Kategorie / Geschlecht / Division / Disziplin haben.
        /// </summary>
        protected override Task CopyJudgesToCategory()
        {
            var list = OfficialPlaceHolder.Where(p => p.IsAssigned)
                .Select(OnAssignOfficialType)
                .Select(p => p.Official)
                .ToList<SaveSegmentOfficial>();

            // When no slot is assigned, no request is sent and a completed task is returned.
            if (list.Count == 0)
            {
                return Task.CompletedTask;
            }

            var request = new SaveSegmentOfficialsRequest
                          {
                              SegmentId = _selectedSegment.Id,
                              Officials = list
                          };

            // The hub task is returned as it is; its Response is never inspected for errors.
            return _competitionHub.Invoke<Response>("SaveOfficialsForCategory", request);
        }

        /// <summary>
        ///     Kopiert eine Liste an Offiziellen in alle Segmente,
        ///     die den selbe SegmentTyp haben.
        /// </summary>
        protected override Task CopyJudgesToSegmentsWithSameType()
        {
            var list = OfficialPlaceHolder.Where(p => p.IsAssigned)
                .Select(OnAssignOfficialType)
                .Select(p => p.Official)
                .ToList<SaveSegmentOfficial>();

            if (list.Count == 0)
            {
                return Task.CompletedTask;
            }

            var request = new SaveSegmentOfficialsRequest
                          {
                              SegmentId = _selectedSegment.Id,
                              Officials = list
                          };

            // Same request as the category copy, sent to the segment type operation; the server
            // picks the target segments.
            return _competitionHub.Invoke<Response>("SaveOfficialsForSegmentType", request);
        }

        /// <summary>
        ///     Erstellt den Wrapper für den Offiziellen des gewählten Platzhalters.
        /// </summary>
        protected override async void CreateOfficialWrapper()
        {
            // The outgoing wrapper gets GlobalRegister(true) before the switch and the incoming
            // one GlobalRegister(false) after it, so every change of person is bracketed by the
            // pair.
            SelectedOfficialWrapper?.GlobalRegister(true);


            if(SelectedPlaceHolder?.Official != null)
            {
                var getPersonRequest = new GetPersonRequest
                                       {
                                           PersonId = new Identifier
                                                      {
                                                          Id = SelectedPlaceHolder.Official.Id
                                                      }
                                       };

               // The person is fetched fresh by the official's Id instead of using the slot's DTO.
               var getPersonResponse = await PersonService.Invoke<GetPersonResponse>("GetPerson", getPersonRequest);

                if (SelectedOfficialWrapper != null)
                {
                    // The previous wrapper is handed back to the factory before its replacement is
                    // created.
                    OfficialWrapperFactory.Dispose(SelectedOfficialWrapper);
                }

                SelectedOfficialWrapper = OfficialWrapperFactory.Create(getPersonResponse.Person, _additionalLanguage);
            }
            else
            {
                // No selected slot, or an empty one, leaves no wrapper.
                SelectedOfficialWrapper = null;
            }

            if (SelectedOfficialWrapper != null)
            {
                SelectedOfficialWrapper?.GlobalRegister(false);
                // CompetitorSetEvent is published only when a wrapper was created.
                EventAggregator.GetEvent<CompetitorSetEvent>().Publish(SelectedOfficialWrapper);
            }
        }


        /// <summary>
        ///     Alle Personen, anhand der gewählten Disziplin aus der Datenbank laden.
        /// </summary>
        protected override void LoadPeopleFromDatabase()
        {
            // While a load is still running this only cancels it; the continuation below then
            // starts a new one. Otherwise a new load starts at once. In both cases the
            // continuation is attached to whatever _currentTask holds at this point.
            if (!IsTaskEmptyOrFinished())
            {
                _cancellationTokenSource?.Cancel();
            }
            else
            {
                _currentTask = LoadPeopleAsync();
            }

            _awaiter = _currentTask.GetAwaiter();
            _awaiter.OnCompleted(
                () =>
                {
                    // Only a load that ended canceled triggers a restart; completed or faulted
                    // loads end here.
                    if (!_currentTask.IsCanceled)
                    {
                        return;
                    }

                    _currentTask = LoadPeopleAsync();
                });
        }

        protected override async Task OnCompetitorSaved(CompetitorSavedEventArgs obj)
        {
            // The Id of the selected slot's official is kept across the base reload. Afterwards
            // the selection is restored on the UI thread to the slot holding that Id, or set to
            // null. Example: official 42 selected → the slot whose Official.Id is 42.
            int? previousSelectedOfficial = SelectedPlaceHolder?.Official?.Id;
            await base.OnCompetitorSaved(obj).ContinueWith(
                task =>
                {
                    Application.Current.Dispatcher.Invoke(
                    () =>
                    {
                        SelectedPlaceHolder =
                            OfficialPlaceHolder.FirstOrDefault(p => p.Official != null && p.Official.Id.Equals(previousSelectedOfficial));
                    });
                },
                TaskScheduler.FromCurrentSynchronizationContext());
        }

        protected override async Task SetNationToIsu()
        {
            // Saves first, then sends the same assigned list to the ISU operation. It returns
            // early when nothing is assigned, after the save has already run.
            await SaveOfficials();

            var list = OfficialPlaceHolder.Where(p => p.IsAssigned)
                .Select(OnAssignOfficialType)
                .Select(p => p.Official)
                .ToList<SaveSegmentOfficial>();

            if (list.Count == 0)
            {
                return;
            }

            var request = new SaveSegmentOfficialsRequest
                          {
                              SegmentId = _selectedSegment.Id,
                              Officials = list
                          };

            await _competitionHub.Invoke<Response>("SetNationToIsu", request);
        }

        /// <summary>
        ///     Fügt den OfficialPlaceHolder-Liste die vom Server kommenden Officials hinzu oder aktualisiert sie.
        ///     Und wählt den ersten freien Platzhalter aus.
        /// </summary>
        /// <param name="officials"></param>
        private void FillPlaceHolder(IEnumerable<SegmentOfficialDto> officials)
        {
            foreach (var segmentOfficialDto in officials)
            {
                // Prefers the slot with the same index and type. Otherwise it takes the first slot
                // of the same type, filled or not. Example: a saved Judge with index 3 and slots
                // Judge 1 and 2 → Judge 1 receives it.
                var placeHolder = OfficialPlaceHolder.FirstOrDefault(
                                      p => p.OfficialIndex.Equals(segmentOfficialDto.OfficialIndex)
                                           && p.Type.Equals(segmentOfficialDto.OfficialType))
                                  ?? OfficialPlaceHolder.FirstOrDefault(p => p.Type.Equals(segmentOfficialDto.OfficialType));

                if (placeHolder == null)
                {
                    // With no slot of that type at all, a new slot is created with the official's
                    // type and index and appended.
                    placeHolder =
                        SegmentOfficialWrapperFactory.Create(segmentOfficialDto.OfficialType, segmentOfficialDto.OfficialIndex);
                    OfficialPlaceHolder.Add(placeHolder);
                }

                placeHolder.Official = segmentOfficialDto;
            }

            // Selects the first empty slot, or null when all are filled, which also clears the
            // official wrapper through the setter.
            SelectedPlaceHolder = OfficialPlaceHolder.FirstOrDefault(p => !p.IsAssigned);
        }

        /// <summary>
        ///     Beschreibung von einer OfficialFunction holen
        /// </summary>
        /// <param name="officialFunction"></param>
        /// <returns></returns>
        private static string GetDescription(OfficialFunctionDto officialFunction)
        {
            // Looks up the enum field by its name and returns the text of its first
            // DescriptionAttribute, so every value that is used needs one.
            var fi = officialFunction.GetType().GetField(officialFunction.ToString());

            return
                ((DescriptionAttribute[])
                 fi.GetCustomAttributes(typeof(DescriptionAttribute), false))[0].Description;
        }

        private bool IsTaskEmptyOrFinished()
        {
            return _currentTask == null
                   || _currentTask.IsCanceled
                   || _currentTask.IsCompleted
                   || _currentTask.IsFaulted;
        }

        private async Task LoadPeopleAsync()
        {
            // Without a competition, People is emptied and no server call is made.
            if (_selectedCompetition == null)
            {
                People.Clear();
                return;
            }

            var request = new GetOfficialsForCompetitionRequest
                          {
                              CompetitionId = _selectedCompetition.Id
                          };

            var competitionOfficials = await _competitionHub.Invoke<GetOfficialsForCompetitionResponse>(
                                           "GetOfficialsForCompetition",
                                           request);

            // People is bound to the view, so it is cleared on the dispatcher thread.
            Application.Current.Dispatcher.Invoke(() => People.Clear());
            // A competition without officials falls back to the base load on a background task.
            // Otherwise the competition's own officials become the people list.
            if (competitionOfficials.Officials.Count == 0)
            {
                _cancellationTokenSource = new CancellationTokenSource();
                var token = _cancellationTokenSource.Token;

                // The continuation disposes the token source once the base load has run.
                _currentTask = Task.Factory.StartNew(() => { base.LoadPeopleFromDatabase(); }, token).ContinueWith(
                    task => { _cancellationTokenSource?.Dispose(); },
                    token);
            }
            else
            {
                _cancellationTokenSource = new CancellationTokenSource();
                var token = _cancellationTokenSource.Token;

                // After the mapping finishes, the continuation clears the dirty flag and disposes
                // the token source on the captured synchronization context.
                _currentTask = Task.Run(
                                       async () =>
                                       {
                                           await LoadSegmentOfficials(competitionOfficials.Officials, token);
                                       },
                                       token)
                                   .ContinueWith(
                                       t =>
                                       {
                                           SetDirty(false);
                                           _cancellationTokenSource?.Dispose();
                                       },
                                       TaskScheduler
                                           .FromCurrentSynchronizationContext());
            }
        }

        private async Task LoadSegmentOfficials(
            
            IEnumerable<CompetitionOfficialDto> competitionOfficials,
            CancellationToken token)
        {
            // Each add is queued to the dispatcher separately. The token is checked before every
            // official, so a cancel stops the loop between items by throwing
            // OperationCanceledException.
            await Application.Current.Dispatcher.BeginInvoke(new Action(() => People.Clear()));
            foreach (var competitionOfficial in competitionOfficials)
            {
                token.ThrowIfCancellationRequested();
                var person = Mapper.Map<PersonDto>(competitionOfficial);
                var wrapper = Mapper.Map<EventAssignedOfficial>(person);
                // A missing function becomes the enum's default value, and its description is
                // shown.
                wrapper.Function = competitionOfficial.Function.GetValueOrDefault();
                wrapper.FunctionName = GetDescription(competitionOfficial.Function.GetValueOrDefault());
                wrapper.FederationId = competitionOfficial.FederationId;

                await Application.Current.Dispatcher.BeginInvoke(new Action(() => People.Add(wrapper)));
            }
        }

        /// <summary>
        ///     Den Offizellen auf den Typ des Platzhalters setzen.
        /// </summary>
        /// <param name="segmentOfficialWrapper">Aktuell ausgewähltes Officials.</param>
        /// <returns></returns>
        private static SegmentOfficialWrapper OnAssignOfficialType(SegmentOfficialWrapper segmentOfficialWrapper)
        {
            // assign jedem Official den richtigen Typen
            if (segmentOfficialWrapper.Type != segmentOfficialWrapper.Official.OfficialType)
            {
                // The slot's type always wins; the DTO is changed in place and the same wrapper is
                // returned so the LINQ chain can continue.
                segmentOfficialWrapper.Official.OfficialType = segmentOfficialWrapper.Type;
            }

            return segmentOfficialWrapper;
        }

        /// <summary>
        ///     Den in der PersonenListe gewählten Teilnehmer mit dem aktuell ausgewählten Wrapper verknüpfen
        /// </summary>
        private void OnAssignToPlaceHolder()
        {
            if (SelectedPerson == null)
            {
                return;
            }

            // The index is copied from the slot so the saved record keeps the slot position; the
            // type is set later, at save time.
            var newOfficial = Mapper.Map<SegmentOfficialDto>(SelectedPerson);

            // index vom selektierten übernehmen
            newOfficial.OfficialIndex = SelectedPlaceHolder.OfficialIndex;
            SelectedPlaceHolder.Official = newOfficial;

            // sucht nach der ersten freien Stelle hinter der letzten belegten
            // (von unten nach oben), sonst nach der ersten freien Stelle
            SegmentOfficialWrapper nextOfficialPlaceHolder = null;
            // Scans backwards through the trailing empty slots and stops at the last filled one.
            // Example: [A, -, B, -, -] → index 3. If the last slot is filled, the first empty slot
            // is used ([A, -, B] → index 1). If all slots are filled, the selection becomes null.
            for (var i = OfficialPlaceHolder.Count - 1; i >= 0; i--)
            {
                var placeHolder = OfficialPlaceHolder[i];
                if (placeHolder.IsAssigned)
                {
                    break;
                }

                nextOfficialPlaceHolder = placeHolder;
            }

            if (nextOfficialPlaceHolder == null)
            {
                nextOfficialPlaceHolder = OfficialPlaceHolder.FirstOrDefault(p => !p.IsAssigned);
            }

            // Setting the selection builds the wrapper for the next slot through the property
            // setter.
            SelectedPlaceHolder = nextOfficialPlaceHolder; // jump to next People selection
            SetDirty(true);
        }

        private void OnTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs obj)
        {
            // Only segment selections reset this view; other tree node types are ignored.
            if (obj.SelectedType != TreeViewSelectionTypes.Segment)
            {
                return;
            }

            // With the competition cleared, the reload below only empties People, and the slots
            // stay empty until the next navigation supplies a segment.
            _selectedCompetition = null;
            _selectedSegment = null;

            OfficialPlaceHolder.Clear();

            LoadPeopleFromDatabase();
        }

        /// <summary>
        ///     Die Verknüpfung des in der PlaceHolderList Wrappers löschen
        /// </summary>
        /// <param name="wrapper"></param>
        private void OnUnAssignFromPlaceHolder(SegmentOfficialWrapper wrapper)
        {
            // An empty slot has nothing to unassign.
            if (wrapper.Official == null)
            {
                return;
            }

            SelectedOfficialWrapper = null;
            // The flag is reset directly on the DTO, not through the wrapper's setter, so no
            // NationIsIsuSetEvent is published; SetDirty is called explicitly instead.
            wrapper.Official.NationIsIsu = false;
            wrapper.Official = null;
            SetDirty(true);
        }

        /// <summary>
        ///     Platzhalter vorbereiten
        /// </summary>
        /// <param name="officials"></param>
        private void PreparePlaceHolder(IList<SegmentOfficialPlaceholderDto> officials)
        {
            // Slots follow the server's order, which the next-slot search in OnAssignToPlaceHolder
            // depends on.
            OfficialPlaceHolder.Clear();
            foreach (var official in officials)
            {
                OfficialPlaceHolder.Add(SegmentOfficialWrapperFactory.Create(official.OfficialType, official.OfficialIndex));
            }
        }
    }
}
