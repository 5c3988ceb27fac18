/*
 * Backs the start-list toolbar. Each command forwards to the IStartListHandling held in
 * StartListSaveCancel, which must be set before any command runs or Save and Cancel's can-execute
 * is queried. Tree selection changes, subscribed in the constructor, decide whether ascending and
 * pattern-dance generation are offered.
 */
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;

namespace MelbeVex.Ui.Competition.ViewModels.StartList
{
    public class StartListGlobalActionsViewModel : ViewModelBase
    {
        private bool _showPatternDanceOrder;
        private bool _notFirstSegment;

        public AutoCanExecuteCommand Cancel { get; }

        public AutoCanExecuteCommand ClearAllStartNumbers { get; }

        public AutoCanExecuteCommand ClearLastGroupStartNumbers { get; }

        public AutoCanExecuteCommand GenerateAscending { get; }

        public AutoCanExecuteCommand GeneratePatternDance { get; }

        public AutoCanExecuteCommand GenerateRandom { get; }

        public bool ShowPatternDanceOrder
        {
            get => _showPatternDanceOrder;
            set
            {
                _showPatternDanceOrder = value;
                RaisePropertiesChanged();
            }
        }

        public bool NotFirstSegment
        {
            get => _notFirstSegment;
            set
            {
                _notFirstSegment = value;
                RaisePropertiesChanged();
            }
        }

        public AutoCanExecuteCommand Save { get; }

        /// <summary>
        /// Assigned from outside after construction; every command and CanSaveOrCancel dereference
        /// it without a null check.
        /// </summary>
        public IStartListHandling StartListSaveCancel { get; set; }

        public StartListGlobalActionsViewModel(IEventAggregator eventAggregator)
        {
            var treeViewSelectionChanged = eventAggregator.GetEvent<TreeViewSelectionChangedEvent>();
            treeViewSelectionChanged.Subscribe(HandleTreeViewSelectionChanged);

            Save = new AutoCanExecuteCommand(StartListSave, CanSaveOrCancel);
            Cancel = new AutoCanExecuteCommand(StartListCancel, CanSaveOrCancel);
            ClearAllStartNumbers = new AutoCanExecuteCommand(StartListClear);
            ClearLastGroupStartNumbers = new AutoCanExecuteCommand(StartListClearLastGroup);
            GenerateRandom = new AutoCanExecuteCommand(StartListGenerateRandom);
            // Ascending generation is offered only for a segment that is not the first one.
            GenerateAscending = new AutoCanExecuteCommand(StartListGenerateLinear, () => NotFirstSegment);
            GeneratePatternDance =
                new AutoCanExecuteCommand(StartListGeneratePatternDance, () => ShowPatternDanceOrder);
        }

        private bool CanSaveOrCancel()
        {
            // Save and Cancel share this rule, so they are always enabled or disabled together.
            return StartListSaveCancel.CanSaveOrCancel();
        }

        private void HandleTreeViewSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            // A selection without a segment keeps the flags from the previous segment.
            if (args.SelectedSegment == null)
            {
                return;
            }

            NotFirstSegment = !args.SelectedSegment.IsFirstSegment;
            // Example: a first segment that is a pattern dance still gets false here, because
            // NotFirstSegment is false.
            ShowPatternDanceOrder = args.SelectedSegment.IsPatternDance && NotFirstSegment;
        }

        private void StartListCancel()
        {
            // Reloading the start list is what discards unsaved edits.
            StartListSaveCancel.LoadStartList();
        }

        private void StartListClear()
        {
            StartListSaveCancel.ClearAllStartNumbers();
        }

        private void StartListClearLastGroup()
        {
            StartListSaveCancel.ClearLastGroupStartNumbers();
        }

        private void StartListGenerateLinear()
        {
            StartListSaveCancel.AscendingStartList();
        }

        private void StartListGeneratePatternDance()
        {
            StartListSaveCancel.PatternDanceStartList();
        }

        private void StartListGenerateRandom()
        {
            StartListSaveCancel.RandomStartList();
        }

        private void StartListSave()
        {
            StartListSaveCancel.SaveStartList(true);
        }
    }
}
