/*
 * Provides the competition tree's global actions: add competition, team competition, category or
 * segment, plus delete, save and cancel. Most commands publish a GlobalActionCompetitionEvent
 * carrying a switch value, while the two add-competition commands navigate the properties region
 * to "CompetitionView" instead. Between OnNavigatedTo and OnNavigatedFrom the view model listens
 * for tree selection changes and edit-mode events. The selected node type decides which add and
 * delete actions are enabled, and edit mode alone enables Save and Cancel.
 */
using System;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using MelbeVex.Ui.Infrastructure;
using MelbeVex.Ui.Infrastructure.Events;
using MelbeVex.Ui.Competition.Events;

namespace MelbeVex.Ui.Competition.ViewModels
{
    public class CompetitionGlobalActionsViewModel : BindableBase, INavigationAware
    {
        private readonly EnableEditMode _editModeCompetitionEvent;
        private readonly TreeViewSelectionChangedEvent _treeViewSelectionChangedEvent;

        /// <summary>
        /// These flags are read by the command predicates. A change to any of them only reaches
        /// command-bound controls after the matching RaiseCanExecuteChanged call.
        /// </summary>
        private bool _canAddCategory;
        private bool _canAddCompetition;
        private bool _canAddSegment;
        private bool _canCreateTeamEvent;
        private bool _canDelete;
        private bool _isEditMode;

        public DelegateCommand AddCategory { get; }

        public DelegateCommand AddCompetition { get; }

        public DelegateCommand AddSegment { get; }

        public DelegateCommand AddTeamCompetition { get; }

        /// <summary>
        /// Raises PropertyChanged for bindings, but the AddCategory command is only re-queried
        /// through EvaluateAllCommands.
        /// </summary>
        public bool CanAddCategory
        {
            get { return _canAddCategory; }
            set { _canAddCategory = value; RaisePropertyChanged(nameof(CanAddCategory)); }
        }

        /// <summary>
        /// The AddCompetition command has no can-execute predicate, so this flag only affects what
        /// bindings see.
        /// </summary>
        public bool CanAddCompetition
        {
            get { return _canAddCompetition; }
            set { _canAddCompetition = value; RaisePropertyChanged(nameof(CanAddCompetition)); }
        }

        public bool CanAddSegment
        {
            get { return _canAddSegment; }
            set { _canAddSegment = value; RaisePropertyChanged(nameof(CanAddSegment)); }
        }

        public DelegateCommand Cancel { get; }

        public DelegateCommand Delete { get; }

        /// <summary>
        /// Both add-competition commands use a null-conditional call on this, so navigation is
        /// skipped while it is unset.
        /// </summary>
        public IRegionManager RegionManager { get; set; }

        public DelegateCommand Save { get; }

        public CompetitionGlobalActionsViewModel(IEventAggregator eventAggregator)
        {
            // preset, at the start there's no competition
            CanAddCompetition = true;

            // get the required events
            _treeViewSelectionChangedEvent = eventAggregator.GetEvent<TreeViewSelectionChangedEvent>();
            _editModeCompetitionEvent = eventAggregator.GetEvent<EnableEditMode>();

            // command definitions
            var globalActionCompetitionEvent = eventAggregator.GetEvent<GlobalActionCompetitionEvent>();

            Delete = new DelegateCommand(
                () => globalActionCompetitionEvent.Publish(GlobalActionCompetitionEventSwitch.Delete),
                () => _canDelete);

            // Always executable. It turns edit mode on right after requesting navigation, so Save
            // and Cancel become enabled without waiting for an EnableEditMode event; this happens
            // even when RegionManager is null.
            AddCompetition = new DelegateCommand(
                () =>
                {
                    this.RegionManager?.RequestNavigate(CompetitionRegionNames.CompetitionPropertiesRegion,
                        "CompetitionView");

                    HandleEditModeChanged(true);
                });

            // Passes CreateNewTeamCompetition = true to the same view, and is enabled only while a
            // competition node is selected.
            AddTeamCompetition = new DelegateCommand(
                () => RegionManager?.RequestNavigate(CompetitionRegionNames.CompetitionPropertiesRegion,
                    "CompetitionView",
                    new NavigationParameters { { NavigationParameterNames.CreateNewTeamCompetition, true } }),
                () => _canCreateTeamEvent);

            AddCategory = new DelegateCommand(
                () => globalActionCompetitionEvent.Publish(GlobalActionCompetitionEventSwitch.AddCategory),
                CanExecuteMethod);

            AddSegment = new DelegateCommand(
                () => globalActionCompetitionEvent.Publish(GlobalActionCompetitionEventSwitch.AddSegment),
                () => _canAddSegment);

            Save = new DelegateCommand(
                () => globalActionCompetitionEvent.Publish(GlobalActionCompetitionEventSwitch.Save),
                () => _isEditMode);

            Cancel = new DelegateCommand(
                () => globalActionCompetitionEvent.Publish(GlobalActionCompetitionEventSwitch.Cancel),
                () => _isEditMode);
        }

        /// <summary>
        /// Returning true lets navigation to this view reuse the existing instance.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            return true;
        }

        /// <summary>
        /// Removes the handlers added in OnNavigatedTo, so selection and edit-mode events are
        /// ignored while the view is not shown.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            _treeViewSelectionChangedEvent.Unsubscribe(HandleTreeViewSelectionChanged);
            _editModeCompetitionEvent.Unsubscribe(HandleEditModeChanged);
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            _treeViewSelectionChangedEvent.Subscribe(HandleTreeViewSelectionChanged);
            _editModeCompetitionEvent.Subscribe(HandleEditModeChanged);
        }

        private bool CanExecuteMethod()
        {
            return _canAddCategory;
        }

        /// <summary>
        /// Save and Cancel are left out here because they depend only on edit mode and are
        /// refreshed in HandleEditModeChanged.
        /// </summary>
        private void EvaluateAllCommands()
        {
            AddSegment.RaiseCanExecuteChanged();
            Delete.RaiseCanExecuteChanged();
            AddCategory.RaiseCanExecuteChanged();
            AddTeamCompetition.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Stores the flag first so the predicates read the new value. The refresh is invoked on
        /// the application dispatcher; when there is no current Application, the field still
        /// changes but nothing is raised.
        /// </summary>
        private void HandleEditModeChanged(bool isEditMode)
        {
            _isEditMode = isEditMode;
            System.Windows.Application.Current?.Dispatcher?.Invoke(
                () =>
                {
                    Save.RaiseCanExecuteChanged();
                    Cancel.RaiseCanExecuteChanged();
                });
        }

        /// <summary>
        /// Starts from delete enabled and team event disabled, and each case then overrides those
        /// defaults. For example, selecting a Category enables only AddSegment and Delete. Any
        /// unlisted type enables only adding a competition and turns Delete off.
        /// </summary>
        private void HandleTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            _canDelete = true;
            _canCreateTeamEvent = false;

            switch (args.SelectedType)
            {
                case TreeViewSelectionTypes.Competition:
                    CanAddCompetition = true;
                    CanAddCategory = true;
                    CanAddSegment = false;
                    _canCreateTeamEvent = true;
                    break;

                case TreeViewSelectionTypes.Category:
                    CanAddCompetition = false;
                    CanAddCategory = false;
                    CanAddSegment = true;
                    break;

                case TreeViewSelectionTypes.Segment:
                    CanAddCompetition = false;
                    CanAddCategory = false;
                    CanAddSegment = false;
                    break;

                default:
                    CanAddCompetition = true;
                    CanAddCategory = false;
                    CanAddSegment = false;
                    _canDelete = false;
                    break;
            }

            // Required because Delete and AddTeamCompetition read plain fields that raise no
            // notification of their own.
            EvaluateAllCommands();
        }
    }
}
