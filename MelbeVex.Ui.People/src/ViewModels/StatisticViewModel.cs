/*
 * Holds the statistics of the competitor chosen elsewhere in the UI, loads them from and saves
 * them to the statistic hub, and tracks whether they were edited. It listens for
 * SubViewsActivateEvent and subscribes to CompetitorSetEvent and CompetitorSavedEvent only while
 * active; those events drive SetCompetitor and SetCompetitorId. SetCompetitor moves the save and
 * cancel commands to the new competitor and then loads or clears the values. A property change
 * sets IsDirty, which enables both commands. Loading, saving and cancelling reset IsDirty after
 * copying values, because those copies raise changes too.
 */
namespace MelbeVex.Ui.People.ViewModels
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using AutoMapper;
    using DevExpress.Mvvm;
    using DevExpress.Mvvm.DataAnnotations;
    using DevExpress.Mvvm.Native;
    using MelbeVex.Ui.Infrastructure;
    using MelbeVex.Ui.Infrastructure.Events;
    using Prism.Events;
    using ServiceContracts.Athletes.Statistic;
    using ServiceContracts.SignalR;

    #endregion

    [POCOViewModel]
    public class StatisticViewModel : StatisticDto, ICompetitorViewModel
    {
        #region Constructors and Destructors

        /// <summary>
        /// Only activation is subscribed here. Competitor events are wired in OnActivation, so an
        /// inactive view ignores them.
        /// </summary>
        public StatisticViewModel(IServiceFactory factory, IEventAggregator eventAggregator)
        {
            _hub = factory.GetStatisticHub();
            _eventAggregator = eventAggregator;
            _eventAggregator.GetEvent<SubViewsActivateEvent>().Subscribe(OnActivation);

            // Both commands read IsDirty, so they stay disabled until a property other than
            // IsDirty changes.
            _save = new AsyncCommand(SaveStatistics, () => IsDirty);
            _cancel = new DelegateCommand(Cancel, () => IsDirty);

            // If the runtime instance implements INotifyPropertyChanged, every property change
            // goes through SetDirty. Otherwise edits never set IsDirty.
            var notifyPropertyChange = this as INotifyPropertyChanged;
            if (notifyPropertyChange != null)
                notifyPropertyChange.PropertyChanged += SetDirty;
        }

        /// <summary>
        /// When changes are notified, each of these assignments passes through SetDirty and leaves
        /// IsDirty true unless the caller resets it.
        /// </summary>
        public void Clear()
        {
            PersonalBestFree = decimal.Zero;
            PersonalBestShort = decimal.Zero;
            PersonalBestTotal = decimal.Zero;
            SeasonBestFree = decimal.Zero;
            SeasonBestShort = decimal.Zero;
            SeasonBestTotal = decimal.Zero;
            WorldRank = 0;
            WorldRankPoints = 0;
        }

        /// <summary>
        /// The commands are unregistered from the previous competitor before they are registered on
        /// the new one, so only the current competitor exposes them. A competitor with an Id above
        /// zero is loaded; null, or an unsaved competitor with Id 0, just clears the values.
        /// Because the method is async void, callers cannot await the load.
        /// </summary>
        public async void SetCompetitor(ICompetitor competitor)
        {
            _competitor?.UnregisterCommands(_save, _cancel);
            _competitor = competitor;
            _competitor?.RegisterCommands(_save, _cancel);

            if (competitor != null && competitor.CompetitorIdentifier.Id > 0)
            {
                await LoadStatistics();
            }
            else
                Clear();
        }

        public async Task SaveStatistics()
        {
            // Nothing is saved for an unsaved competitor with Id 0. SetCompetitorId saves again
            // once the competitor gets an Id.
            if (_competitor == null || _competitor.CompetitorIdentifier.Id == 0)
                return;

            // The view model itself is sent as the statistic, since it derives from StatisticDto.
            var request = new SaveStatisticRequest
            {
                Statistic = this,
                Identifier = _competitor.CompetitorIdentifier.Id,
                CompetitorType = _competitor.Type
            };

            await _hub.Invoke<GetStatisticResponse>("SaveStatistic", request);
            // Publishing lets other listeners of CompetitorSavedEvent pick up the id and save
            // their own pending changes; TeamMemberViewModel.SetCompetitorId is one of them.
            _eventAggregator.GetEvent<CompetitorSavedEvent>().Publish(new CompetitorSavedEventArgs
            {
                CompetitorId = _competitor.CompetitorIdentifier.Id
            });

            ResetDirty();
        }

        #endregion

        #region Fields

        private readonly ICommand _cancel;
        private readonly IEventAggregator _eventAggregator;
        private readonly IHubProxy _hub;
        private readonly IAsyncCommand _save;
        private ICompetitor _competitor;
        /// <summary>
        /// Last values loaded from the hub; Cancel copies them back onto this instance.
        /// </summary>
        private StatisticDto _statistics;

        #endregion

        #region Public Properties

        public virtual bool IsDirty { get; set; }

        #endregion

        #region Methods

        private void Cancel()
        {
            // Copying the loaded values back raises property changes that set IsDirty, so
            // ResetDirty has to follow.
            Mapper.Map(_statistics, this);
            ResetDirty();
        }

        private async Task LoadStatistics()
        {
            if (_competitor == null || _competitor.CompetitorIdentifier.Id == 0)
                return;

            var request = new GetStatisticRequest
            {
                Identifier = _competitor.CompetitorIdentifier.Id,
                CompetitorType = _competitor.Type
            };

            // AutoMapper copies the response onto this instance, and those copies raise changes
            // through SetDirty, which is why ResetDirty runs afterwards.
            _statistics = (await _hub.Invoke<GetStatisticResponse>("GetStatistic", request)).Statistic;
            Mapper.Map(_statistics, this);
            ResetDirty();
        }

        private void OnActivation(bool isActive)
        {
            // Runs the handler on the application dispatcher, since it changes bound properties
            // and command registration.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                Clear();
                if (isActive)
                {
                    _eventAggregator.GetEvent<CompetitorSetEvent>().Subscribe(SetCompetitor);
                    _eventAggregator.GetEvent<CompetitorSavedEvent>().Subscribe(SetCompetitorId);
                }
                else
                {
                    _eventAggregator.GetEvent<CompetitorSetEvent>().Unsubscribe(SetCompetitor);
                    _eventAggregator.GetEvent<CompetitorSavedEvent>().Unsubscribe(SetCompetitorId);
                    // Detaching the competitor unregisters the commands and clears the values.
                    SetCompetitor(null);
                }
            });
        }

        private void ResetDirty()
        {
            IsDirty = false;
        }

        private void SetCompetitorId(CompetitorSavedEventArgs args)
        {
            // Takes the Id given to a newly saved competitor, then saves pending statistics that
            // were skipped while the Id was 0.
            _competitor.CompetitorIdentifier.Id = args.CompetitorId;
            if (_save.CanExecute(null))
                _save.Execute(null);
        }

        private void SetDirty(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Ignoring IsDirty itself stops ResetDirty's own change notification from marking the
            // model dirty again.
            if (propertyChangedEventArgs.PropertyName.Equals("IsDirty"))
                return;

            IsDirty = true;
        }

        #endregion
    }
}
