/*
 * Backs the global action bar for editing officials. Save and Cancel are composite commands that
 * item wrappers fill by registering their own save and cancel commands. The copy and nation
 * commands do no work here: each one publishes a GlobalActionOfficialEvent with its switch value,
 * and subscribers act on it. The two visibility flags follow the judge-segment event and the
 * competition tree selection.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Infrastructure.BasicComponents;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.Events;
using Prism.Events;

namespace MelbeVex.Ui.Competition.ViewModels.Official
{
    public class OfficialGlobalActionsViewModel : ViewModelBase, IOfficialGlobalActionsViewModel
    {
        private bool _showCopyJudgeButtons;
        private bool _showCopyJudgesToFreeButton;

        public AnyCanExecuteCompositeCommand Cancel { get; }

        public ICommand CopyJudgesToAllCategorySegments { get; }

        public ICommand CopyJudgesToAllSegmentsWithSameType { get; }

        public AnyCanExecuteCompositeCommand Save { get; }

        public ICommand SetNationToIsu { get; }

        public bool ShowCopyJudgeButtons
        {
            get => _showCopyJudgeButtons;
            set
            {
                _showCopyJudgeButtons = value;
                RaisePropertyChanged();
            }
        }

        public bool ShowCopyJudgesToFreeButton
        {
            get => _showCopyJudgesToFreeButton;
            set
            {
                _showCopyJudgesToFreeButton = value;
                RaisePropertyChanged();
            }
        }

        public OfficialGlobalActionsViewModel(IEventAggregator eventAggregator)
        {
            var globalActionEntryEvent = eventAggregator.GetEvent<GlobalActionOfficialEvent>();

            // Subscriptions are made once, here, for the whole lifetime of this view model.
            eventAggregator.GetEvent<GlobalActionJudgeSegmentOfficialEvent>().Subscribe(OnChangeShowButton);
            eventAggregator.GetEvent<TreeViewSelectionChangedEvent>().Subscribe(OnCompetitionTreeSelectionChanged);
            
            ShowCopyJudgeButtons = false;
            
            Save = new AnyCanExecuteCompositeCommand();
            Cancel = new AnyCanExecuteCompositeCommand();

            // These three commands can always execute; what they do depends entirely on who
            // handles the published switch value.
            CopyJudgesToAllCategorySegments = new AutoCanExecuteCommand(
                () => globalActionEntryEvent.Publish(GlobalActionOfficialEventSwitch.CopyJudgesToCategory),
                () => true);

            CopyJudgesToAllSegmentsWithSameType = new AutoCanExecuteCommand(
                () => globalActionEntryEvent.Publish(GlobalActionOfficialEventSwitch.CopyJudgesToSegmentsWithSameType),
                () => true);

            SetNationToIsu = new AutoCanExecuteCommand(
                ()=>globalActionEntryEvent.Publish(GlobalActionOfficialEventSwitch.SetNationToIsu), 
                ()=>true);
        }

        /// <summary>
        /// The Contains checks keep a wrapper that registers more than once from adding the same
        /// command twice. Without them, its save or cancel would run once for each registration.
        /// </summary>
        public void RegisterCommands(ICommand save, ICommand cancel)
        {
            if (!Save.RegisteredCommands.Contains(save))
                Save.RegisterCommand(save);

            if (!Cancel.RegisteredCommands.Contains(cancel))
                Cancel.RegisterCommand(cancel);
        }

        public void UnregisterCommands(ICommand save, ICommand cancel)
        {
            Save.UnregisterCommand(save);
            Cancel.UnregisterCommand(cancel);
        }

        private void OnChangeShowButton(GlobalActionJudgeSegmentOfficialEventSwitch option)
        {
            // Every value other than Show hides the buttons.
            ShowCopyJudgeButtons = option == GlobalActionJudgeSegmentOfficialEventSwitch.Show;
        }

        private void OnCompetitionTreeSelectionChanged(SelectedCompetitionTreeItemChangedArgs args)
        {
            // If no segment is selected, the null propagation gives false, so the button is
            // hidden. It shows only when the selected segment is the first one.
            ShowCopyJudgesToFreeButton = args.SelectedSegment?.IsFirstSegment ?? false;
        }
    }
}
