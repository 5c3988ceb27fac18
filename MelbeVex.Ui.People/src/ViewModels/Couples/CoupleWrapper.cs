/*
 * Wraps a couple DTO as an editable view model and keeps the last loaded or saved DTO as its
 * baseline. When the runtime instance raises property changes, any change to a property whose name
 * does not contain "Dirty" marks it dirty, and that enables its own save and cancel commands.
 * While the couple is selected, those two commands sit inside the shared global Save and Cancel
 * composites. Saving sends the mapped state to the couple hub, takes the returned couple as the
 * new baseline and publishes a saved event; cancelling maps the baseline back. SetPerson fills the
 * lady or man slot by gender or by free position.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.People.ViewModels.People;
using JetBrains.Annotations;
using Prism.Commands;
using Prism.Events;
using ServiceContracts.Athletes;
using ServiceContracts.Athletes.Couples;
using ServiceContracts.Settings;
using ServiceContracts.SignalR;
using ICommand = System.Windows.Input.ICommand;

namespace MelbeVex.Ui.People.ViewModels.Couples
{
    [POCOViewModel,UsedImplicitly] // POCOViewModelTemplate
    public class CoupleWrapper : CoupleDto, ICompetitor
    {
        private readonly DelegateCommand _cancel;
        private readonly IAsyncCommand _save;
        private readonly IHubProxy _teamProxy;
        /// <summary>
        /// Baseline used by cancel and as the competitor identifier. It is replaced by the server's
        /// copy after each save.
        /// </summary>
        private CoupleDto _initialCouple;

        public CompositeCommand CommandGlobalCancel { get; set; }
        public CompositeCommand CommandGlobalSave { get; set; }

        /// <summary>
        /// Competitor Identifier
        /// </summary>
        public Identifier CompetitorIdentifier
        {
            get
            {
                // The baseline DTO serves as the identifier; a new Identifier is returned only
                // when there is none.
                return _initialCouple ?? new Identifier();
            }
        }

        public CoupleWrapper(CoupleDto coupleDto)
        {
            _initialCouple = coupleDto;
            // Values are mapped before the change handler is attached, so loading the initial
            // values does not mark the wrapper dirty.
            AutoMapper.Mapper.Map(_initialCouple, this);

            _save = new DevExpress.Mvvm.AsyncCommand(async () => await SaveItemToDatabase(), () => IsDirty);
            _cancel = new DelegateCommand(HandleCancel, () => IsDirty);

            // The handler is attached only when the runtime instance implements
            // INotifyPropertyChanged. A plain instance never becomes dirty through edits.
            if (this is INotifyPropertyChanged propertyChanged)
                propertyChanged.PropertyChanged += DirtyHandlingOnPropertyChanged;
        }

        public CoupleWrapper(CoupleDto coupleDto, IServiceFactory factory) : this(coupleDto)
        {
            // Only this constructor sets the hub proxy that saving uses.
            _teamProxy = factory.GetCoupleHub();
        }

        public IEventAggregator EventAggregator { get; set; }

        public ICoupleGlobalActionsViewModel GlobalActions { get; set; }

        public virtual bool IsDirty { get; set; }
        public virtual bool IsOverallDirty { get; set; }
        public CompetitorType Type => CompetitorType.Couple;


        private void DirtyHandlingOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Skipping names that contain "Dirty" stops changes to IsDirty and IsOverallDirty from
            // setting dirty again. Every other property, including Lady and Man, does set it.
            if (propertyChangedEventArgs.PropertyName.Contains("Dirty"))
                return;

            SetDirty(true);
        }

        public void RegisterCommands(ICommand save, ICommand cancel)
        {
            GlobalActions.RegisterCommands(save, cancel);
        }

        public void UnregisterCommands(ICommand save, ICommand cancel)
        {
            GlobalActions.UnregisterCommands(save, cancel);
        }

        public void GlobalRegister(bool unregister = false)
        {
            // The composites are read from GlobalActions on every call, so GlobalActions must be
            // set before the first registration.
            CommandGlobalSave = GlobalActions.Save;
            CommandGlobalCancel = GlobalActions.Cancel;

            if (unregister)
            {
                UnregisterCommands(_save, _cancel);
                CommandGlobalSave.CanExecuteChanged -= OnGlobalCanExecuteChanged;
            }
            else
            {
                RegisterCommands(_save, _cancel);
                // Listening to the global Save keeps IsOverallDirty current while the couple is
                // selected; unregistering stops listening.
                CommandGlobalSave.CanExecuteChanged += OnGlobalCanExecuteChanged;
            }
        }

        private void OnGlobalCanExecuteChanged(object sender, EventArgs e)
        {
            // True when any command registered in the global Save can run, not only this couple's
            // own save.
            IsOverallDirty = CommandGlobalSave.RegisteredCommands.Any(c => c.CanExecute(null));
        }

        /// <summary>
        ///     Reset all the data to the data from the database
        /// </summary>
        public void HandleCancel()
        {
            // An unsaved couple is cancelled by running the global Delete, which works on the grid
            // selection rather than on this instance directly.
            if (Id == 0)
                GlobalActions.Delete.Execute(null);

            // Mapping the baseline back raises property changes that set dirty again, so
            // SetDirty(false) has to come after it.
            AutoMapper.Mapper.Map(_initialCouple, this);
            SetDirty(false);
        }

        /// <summary>
        ///     Save the current team item to the database.
        /// </summary>
        public async Task SaveItemToDatabase()
        {
            await SaveCouple();
        }

        /// <summary>
        /// Set Person on free position
        /// </summary>
        /// <param name="newCompetitor"></param>
        /// <param name="ignoreGender">will ignore genders and write man into lady and man into pair parentheses</param>
        public void SetPerson(PersonWrapper newCompetitor, bool ignoreGender = false)
        {
            // Does nothing for null or for a person already in either slot. By default a female
            // goes to Lady and a male to Man, replacing whoever is there. Other genders take the
            // first free slot, Lady before Man, and change nothing when both slots are taken. With
            // ignoreGender the first free slot is used; when both are full, a female replaces
            // Lady, a male replaces Man and anyone else replaces Lady. For example, with Lady set
            // and Man empty, a male with ignoreGender true goes to Man.
            if (newCompetitor == null)
                return;

            if (Lady?.Id == newCompetitor.Id || Man?.Id == newCompetitor.Id)
                return;

            if (!ignoreGender)
            {
                switch (newCompetitor.Gender)
                {
                    case PersonGender.Female:
                        Lady = newCompetitor;
                        this.RaisePropertyChanged(wrapper => wrapper.Lady);
                        return;
                    case PersonGender.Male:
                        Man = newCompetitor;
                        this.RaisePropertyChanged(wrapper => wrapper.Man);
                        return;
                }
            }

            if (Lady == null)
            {
                Lady = newCompetitor;
                this.RaisePropertyChanged(wrapper => wrapper.Lady);
                return;
            }

            if (Man == null)
            {
                Man = newCompetitor;
                this.RaisePropertyChanged(wrapper => wrapper.Man);
                return;
            }

            if (!ignoreGender)
            {
                // This point is reached only by a person who is neither female nor male while both
                // slots are taken; the switch then matches nothing.
                switch (newCompetitor.Gender)
                {
                    case PersonGender.Female:
                        Lady = newCompetitor;
                        this.RaisePropertyChanged(wrapper => wrapper.Lady);
                        break;
                    case PersonGender.Male:
                        Man = newCompetitor;
                        this.RaisePropertyChanged(wrapper => wrapper.Man);
                        break;
                }

                return;
            }

            if (newCompetitor.Gender == PersonGender.Female)
            {
                Lady = newCompetitor;
                this.RaisePropertyChanged(wrapper => wrapper.Lady);
                return;
            }

            if (newCompetitor.Gender == PersonGender.Male)
            {
                Man = newCompetitor;
                this.RaisePropertyChanged(wrapper => wrapper.Man);
                return;
            }

            Lady = newCompetitor;
            this.RaisePropertyChanged(wrapper => wrapper.Lady);
        }

        /// <summary>
        ///     Save current team to the DB
        /// </summary>
        private async Task SaveCouple()
        {
            // The state is sent as a mapped save DTO. The couple the server returns becomes the
            // new baseline and is mapped back, so returned values such as Id replace the local
            // ones. The saved event then carries that Id.
            var request = new SaveCoupleRequest { Couple = AutoMapper.Mapper.Map<SaveCoupleDto>(this) };
            _initialCouple = (await _teamProxy.Invoke<SaveCoupleResponse>("SaveCouple", request)).Couple;

            AutoMapper.Mapper.Map(_initialCouple, this);
            SetDirty(false);

            EventAggregator.GetEvent<CompetitorSavedEvent>().Publish(new CompetitorSavedEventArgs { CompetitorId = Id });
        }

        private void SetDirty(bool value)
        {
            IsDirty = value;
            // Only the cancel command is told to re-query whether it can run here.
            _cancel.RaiseCanExecuteChanged();
        }
    }
}
