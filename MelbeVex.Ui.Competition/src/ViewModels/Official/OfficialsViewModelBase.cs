/*
 * Shared base for officials list screens, generic over an official type T that carries an Id.
 * OnNavigatedTo subscribes to global-action and competitor-saved events, loads officials through
 * the subclass's LoadOfficialsFromDataBase and then starts a paged people load; OnNavigatedFrom
 * drops the subscriptions. Edits to Officials set IsDirty, which gates the Save and Cancel
 * commands registered with the global actions. Cancel reloads from the database and clears the
 * flag. Subclasses supply loading, saving, wrapper creation and the global-action operations. The
 * people pick list loads in the background, cancelling and restarting when a new load is
 * requested.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using AutoMapper;
using Castle.Core;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;
using Prism.Regions;
using ServiceContracts.Athletes;
using ServiceContracts.Events.Officials;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Competition.ViewModels.Official
{
    public abstract class OfficialsViewModelBase<T> : BindableBase, INavigationAware
        where T : Identifier
    {
        private readonly IOfficialGlobalActionsViewModel _globalActions;
        /// <summary>
        /// _awaiter, _cancellationTokenSource and _currentTask track the running people load;
        /// LoadPeopleFromDatabase and LoadPeopleAsync read and replace them.
        /// </summary>
        private TaskAwaiter _awaiter;
        private CancellationTokenSource _cancellationTokenSource;
        private Task _currentTask;
        private bool _isAddingPeople;
        private bool _isDirty;
        private T _selectedOfficial;
        private OfficialWrapper _selectedOfficialWrapper;
        private PersonDto _selectedPerson;
        private bool _showFunctionColumn;
        protected IEventAggregator EventAggregator;
        protected IHubProxy PersonService;

        [DoNotWire]
        public ICommand CommandAssign { get; set; }

        [DoNotWire]
        public ICommand CommandUnassign { get; set; }

        /// <summary>
        /// Turning this on starts a people load; turning it off only stores the value.
        /// </summary>
        public bool IsAddingPeople
        {
            get => _isAddingPeople;

            set
            {
                _isAddingPeople = value;
                if (_isAddingPeople)
                {
                    LoadPeopleFromDatabase();
                }

                RaisePropertyChanged();
            }
        }

        public bool IsDirty
        {
            get => _isDirty;
            set
            {
                _isDirty = value;
                RaisePropertyChanged();
            }
        }

        public IAsyncCommand LoadOfficialsCommand { get; set; }

        public INationProvider NationProvider { get; set; }

        public ObservableCollection<T> Officials { get; }

        public IOfficialWrapperFactory OfficialWrapperFactory { get; set; }

        public virtual ObservableCollection<PersonDto> People { get; }

        public IAsyncCommand SaveOfficialsCommand { get; set; }

        /// <summary>
        /// Setting the selection asks the subclass to rebuild SelectedOfficialWrapper before
        /// PropertyChanged is raised for this property.
        /// </summary>
        public T SelectedOfficial
        {
            get => _selectedOfficial;

            set
            {
                _selectedOfficial = value;
                CreateOfficialWrapper();
                RaisePropertyChanged();
            }
        }

        public OfficialWrapper SelectedOfficialWrapper
        {
            get => _selectedOfficialWrapper;
            set
            {
                _selectedOfficialWrapper = value;
                RaisePropertyChanged();
            }
        }

        public PersonDto SelectedPerson
        {
            get => _selectedPerson;

            set
            {
                _selectedPerson = value;
                RaisePropertyChanged();
            }
        }

        public bool ShowFunctionColumn
        {
            get => _showFunctionColumn;

            set
            {
                _showFunctionColumn = value;
                RaisePropertyChanged();
            }
        }

        protected OfficialsViewModelBase(IServiceFactory factory, IOfficialGlobalActionsViewModel officialGlobalActions,
            IEventAggregator eventAggregator)
        {
            EventAggregator = eventAggregator;
            _globalActions = officialGlobalActions;
            People = new ObservableCollection<PersonDto>();
            Officials = new ObservableCollection<T>();
            // Commands are created in the constructor, before any navigation, so Save and Cancel
            // are registered with the global actions for the whole lifetime of the view model.
            CreateCommands();
            PersonService = factory.GetPeopleHub();

        }

        public virtual bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        public virtual void OnNavigatedFrom(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionOfficialEvent>().Unsubscribe(HandleGlobalActionSwitch);
            EventAggregator.GetEvent<CompetitorSavedEvent>().Unsubscribe(CompetitorSaved);
        }

        public virtual async void OnNavigatedTo(NavigationContext navigationContext)
        {
            EventAggregator.GetEvent<GlobalActionOfficialEvent>().Subscribe(HandleGlobalActionSwitch);
            EventAggregator.GetEvent<CompetitorSavedEvent>().Subscribe(CompetitorSaved);
            // Officials load first, and the people load is started in the continuation once the
            // officials task has ended.
            await LoadOfficials().ContinueWith(t => { LoadPeopleFromDatabase(); });
        }

        public async Task LoadOfficials()
        {
            var officials = await LoadOfficialsFromDataBase();
            // CollectionChanged is detached while the list is replaced, so the reload itself does
            // not set IsDirty; the flag is cleared after the handler is attached again. If there
            // is no dispatcher, the list is left unchanged.
            Application.Current.Dispatcher?.Invoke(() =>
            {
                Officials.CollectionChanged -= HandleCollectionChanged;
                Officials.Clear();
                Officials.AddRange(officials);
                Officials.CollectionChanged += HandleCollectionChanged;
                SetDirty(false);
            });
        }

        /// <summary>
        /// Maps the picked person to a CompetitionOfficialDto and then to T. The function is set to
        /// Unassigned only when T turns out to be a CompetitionOfficialDto.
        /// </summary>
        public virtual void OnAssign()
        {
            var official = Mapper.Map<T>(Mapper.Map<CompetitionOfficialDto>(SelectedPerson));
            if (official is CompetitionOfficialDto dto)
            {
                dto.Function = OfficialFunctionDto.Unassigned;
            }

            Officials.Add(official);
            SetDirty(true);
        }

        /// <summary>
        /// If SelectedOfficial is null or not in the list, nothing is removed, but the list is
        /// still marked dirty.
        /// </summary>
        public virtual void OnUnassign()
        {
            Officials.Remove(SelectedOfficial);
            SetDirty(true);
        }

        protected void HandleCollectionChanged(object sender,
            NotifyCollectionChangedEventArgs args)
        {
            IsDirty = true;
        }

        /// <summary>
        /// If a load is running, its token is cancelled; otherwise a load starts at once. A
        /// completion callback is attached in both cases. It starts a fresh load only when the
        /// tracked task ended as cancelled, so a load that finished normally is not repeated.
        /// </summary>
        protected virtual void LoadPeopleFromDatabase()
        {
            if (!IsTaskEmptyOrFinished())
            {
                _cancellationTokenSource?.Cancel();
            }
            else
            {
                _currentTask = LoadPeopleAsync();
            }

            _awaiter = _currentTask.GetAwaiter();
            _awaiter.OnCompleted(() =>
            {
                if (!_currentTask.IsCanceled) return;
                _currentTask = LoadPeopleAsync();
            });
        }

        /// <summary>
        /// Reloads officials whenever a competitor is saved, so edited person data shows up in the
        /// list.
        /// </summary>
        protected virtual async Task OnCompetitorSaved(CompetitorSavedEventArgs obj)
        {
            await LoadOfficials();
        }

        protected void SetDirty(bool value)
        {
            IsDirty = value;
        }

        private async void CompetitorSaved(CompetitorSavedEventArgs obj)
        {
            await OnCompetitorSaved(obj);
        }

        private void CreateCommands()
        {
            CommandAssign = new DelegateCommand(OnAssign);
            CommandUnassign = new DelegateCommand(OnUnassign);
            // Both commands can execute only while IsDirty is true; Cancel reloads the stored
            // officials and drops unsaved edits.
            SaveOfficialsCommand = new AsyncCommand(SaveOfficials, () => IsDirty);
            LoadOfficialsCommand = new AsyncCommand(LoadOfficials, () => IsDirty);
            _globalActions.Save.RegisterCommand(SaveOfficialsCommand);
            _globalActions.Cancel.RegisterCommand(LoadOfficialsCommand);
        }

        /// <summary>
        /// SetNationToIsu is followed by a reload so the changed nations are shown; other switch
        /// values are ignored.
        /// </summary>
        private async void HandleGlobalActionSwitch(GlobalActionOfficialEventSwitch globalActionOfficialEventSwitch)
        {
            switch (globalActionOfficialEventSwitch)
            {
                case GlobalActionOfficialEventSwitch.CopyJudgesToCategory:
                    await CopyJudgesToCategory();
                    break;
                case GlobalActionOfficialEventSwitch.CopyJudgesToSegmentsWithSameType:
                    await CopyJudgesToSegmentsWithSameType();
                    break;
                case GlobalActionOfficialEventSwitch.SetNationToIsu:
                    await SetNationToIsu();
                    await LoadOfficials();
                    break;
            }
        }

        private bool IsTaskEmptyOrFinished()
        {
            return _currentTask == null || _currentTask.IsCanceled || _currentTask.IsCompleted || _currentTask.IsFaulted;
        }

        public abstract Task<IList<T>> LoadOfficialsFromDataBase();

        public abstract Task SaveOfficials();

        protected abstract Task CopyJudgesToCategory();

        protected abstract Task CopyJudgesToSegmentsWithSameType();

        protected abstract void CreateOfficialWrapper();

        protected abstract Task SetNationToIsu();

        private Task LoadPeopleAsync()
        {
            // Each run gets its own token source, which replaces the field and is disposed in the
            // continuation when the run ends.
            _cancellationTokenSource = new CancellationTokenSource();
            var token = _cancellationTokenSource.Token;

            _currentTask = Task.Run(() =>
            {
                // The token is checked before the list is cleared and before every page, so a
                // cancel takes effect between pages; a request already in flight still completes.
                token.ThrowIfCancellationRequested();
                Application.Current.Dispatcher?.Invoke(() => { People.Clear(); });
                // People are fetched in pages of 50, and the loop stops at the first page shorter
                // than 50. For example, 120 people arrive as 50, 50 and 20, while exactly 100 need
                // a third request that returns 0.
                var request = new GetPeopleRequest { Options = new ListOptionDto { StartIndex = 0, Count = 50 } };

                GetPeopleResponse response;
                do
                {
                    token.ThrowIfCancellationRequested();
                    // Blocking on Result happens inside Task.Run, off the UI thread; the People
                    // collection is changed only through the dispatcher.
                    response = PersonService.Invoke<GetPeopleResponse>("GetPeople", request).Result;
                    var people = response.People;
                    Application.Current.Dispatcher?.Invoke(() => { People.AddRange(people); });
                    request.Options.StartIndex += 50;
                }
                while (response.People.Count == 50);
            }, token).ContinueWith(task => { _cancellationTokenSource?.Dispose(); return task; }).Unwrap();

            return _currentTask;
        }
    }
}
