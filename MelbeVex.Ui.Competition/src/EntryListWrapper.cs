/*
 * Wraps a saved entry as a row of the entry list grid, copying the entry dto's values into its own
 * properties with AutoMapper. Draw group, draw group number, draw sub group, sort order and status
 * publish EntryPropertySetEvent when changed, but not while a copy from the dto is running. Local
 * save and cancel commands, gated on the dirty state of the base view model, are joined to the
 * list's shared commands by GlobalRegister. Saving only clears the dirty flag; cancelling maps the
 * original dto back in.
 */
using System.ComponentModel;
using System.Windows.Input;
using Prism.Commands;
using Prism.Events;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.ViewModels;
using AutoMapper;
using MelbeVex.Ui.Competition.Events;
using ServiceContracts.Events.Entries;

namespace MelbeVex.Ui.Competition
{
    public class EntryListWrapper : DirtyIndicationViewModel
    {
        private readonly ICommand _cancel;
        private readonly IEventAggregator _eventAggregator;
        private readonly ICommand _save;
        private DrawGroupDto _drawGroup;
        private int _drawGroupNumber;
        private PartDto _drawSubGroup;
        /// <summary>
        /// True only while values are being copied from EntryDto, so those copies do not publish
        /// EntryPropertySetEvent.
        /// </summary>
        private bool _isInitializing;
        private int _sortOrder;
        private EntryStatusDto _status;

        public EntryListWrapper(SaveEntryDto entryDto, IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
            EntryDto = entryDto;
            // Set around the mapping so the setters it calls stay silent; the commands are created
            // only after it.
            _isInitializing = true;
            Mapper.Map(entryDto, this);
            _isInitializing = false;
            _save = new DelegateCommand(SaveItemToDatabase, () => IsDirty);

            _cancel = new DelegateCommand(HandleCancel, () => IsDirty);

            // Starts the row as not dirty after the initial copy.
            SetDirty(false);
        }

        /// <summary>
        /// Command for global Save Command
        /// </summary>
        public CompositeCommand CommandGlobalSave { get; private set; }

        /// <summary>
        /// Command for global Cancel Command
        /// </summary>
        public CompositeCommand CommandGlobalCancel { get; private set; }

        /// <summary>
        /// Plain auto-properties like this one, NocCode and the world rank values raise no change
        /// notification and publish no event.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Binding of the Grid's drop-down editor
        /// </summary>
        public DrawGroupDto DrawGroup
        {
            get
            {
                return _drawGroup;
            }
            set
            {
                _drawGroup = value;
                // User edits publish EntryPropertySetEvent with true before PropertyChanged is
                // raised; copies from the dto publish nothing.
                if (!_isInitializing)
                {
                    _eventAggregator.GetEvent<EntryPropertySetEvent>().Publish(true);
                }
                RaisePropertyChanged();
            }
        }

        public int DrawGroupNumber
        {
            get
            {
                return _drawGroupNumber;
            }
            set
            {
                _drawGroupNumber = value;
                // Same publishing rule as DrawGroup.
                if (!_isInitializing)
                {
                    _eventAggregator.GetEvent<EntryPropertySetEvent>().Publish(true);
                }
                RaisePropertyChanged();
            }
        }

        public PartDto DrawSubGroup
        {
            get
            {
                return _drawSubGroup;
            }
            set
            {
                _drawSubGroup = value;
                // Same publishing rule as DrawGroup.
                if (!_isInitializing)
                {
                    _eventAggregator.GetEvent<EntryPropertySetEvent>().Publish(true);
                }
                RaisePropertyChanged();
            }
        }

        /// <summary>
        /// The dto the row was built from; cancel maps it back, and this class never writes to it.
        /// </summary>
        public SaveEntryDto EntryDto { get; }

        /// <summary>
        /// Global commands for the whole Entry lists
        /// </summary>
        public IEntryGlobalActionsViewModel GlobalActions { get; set; }

        public int Id
        {
            get
            {
                // Reads the id straight from the dto, so EntryDto.Entry must be non-null.
                return EntryDto.Entry.Id;
            }
        }

        public string NocCode { get; set; }

        public int SortOrder
        {
            get
            {
                return _sortOrder;
            }
            set
            {
                _sortOrder = value;
                if (!_isInitializing)
                {
                    _eventAggregator.GetEvent<EntryPropertySetEvent>().Publish(true);
                }
                RaisePropertyChanged();
            }
        }

        public EntryStatusDto Status
        {
            get { return _status; }
            set
            {
                _status = value;
                if (!_isInitializing)
                {
                    _eventAggregator.GetEvent<EntryPropertySetEvent>().Publish(true);
                }
                RaisePropertyChanged();
            }
        }

        public int WorldRank { get; set; }

        public int WorldRankPoints { get; set; }

        /// <summary>
        /// Global commands for the whole Entry lists
        /// Turns out; you can't declare 2 local overrides of the
        /// same name for a dependency property in the XAML of an Editor
        /// </summary>
        public void GlobalRegister(bool unregister = false)
        {
            // Register globals
            CommandGlobalSave = GlobalActions.Save;
            CommandGlobalCancel = GlobalActions.Cancel;

            // Unregistering only removes the local commands; no CanExecuteChanged handler is
            // attached here in either case.
            if (unregister)
            {
                UnregisterCommands(_save, _cancel);
                return;
            }

            RegisterCommands(_save, _cancel);
        }

        /// <summary>
        /// Register commands
        /// </summary>
        public void RegisterCommands(ICommand save, ICommand cancel)
        {
            GlobalActions.RegisterCommands(save, cancel);
        }

        /// <summary>
        /// Handler for the Save command
        /// </summary>
        public void SaveItemToDatabase()
        {
            // Sends nothing itself; it only clears the dirty flag, so both local commands'
            // CanExecute now returns false.
            SetDirty(false);
        }

        /// <summary>
        /// Unregister commands
        /// </summary>
        public void UnregisterCommands(ICommand save, ICommand cancel)
        {
            GlobalActions.UnregisterCommands(save, cancel);
        }

        private void HandleCancel()
        {
            // Same silencing as in the constructor, so reverting the values does not publish
            // EntryPropertySetEvent.
            _isInitializing = true;
            Mapper.Map(EntryDto, this);
            _isInitializing = false;
            SetDirty(false);
        }
    }
}
