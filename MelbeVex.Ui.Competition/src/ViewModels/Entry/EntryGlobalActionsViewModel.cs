/*
 * Gives the entry screen shared Save and Cancel composite commands, which a screen fills with its
 * own commands, and two draw group commands. The draw group commands do no work themselves: each
 * publishes a GlobalActionEntryEvent with a switch value, and a subscriber to that event carries
 * out the action. Screens register their commands when they open and unregister them when they
 * leave, so that only the active screen's commands sit behind the shared buttons.
 */
using System.Linq;
using System.Windows.Input;
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Infrastructure.Common;
using Prism.Commands;
using Prism.Events;

namespace MelbeVex.Ui.Competition.ViewModels.Entry
{
    public class EntryGlobalActionsViewModel : IEntryGlobalActionsViewModel
    {
        public AnyCanExecuteCompositeCommand Cancel { get; }

        public ICommand ClearDrawGroup { get; }

        public ICommand DrawGroupCalc { get; }

        public AnyCanExecuteCompositeCommand Save { get; }

        public EntryGlobalActionsViewModel(IEventAggregator eventAggregator)
        {
            var globalActionEntryEvent = eventAggregator.GetEvent<GlobalActionEntryEvent>();

            Save = new AnyCanExecuteCompositeCommand();
            Cancel = new AnyCanExecuteCompositeCommand();

            DrawGroupCalc = new DelegateCommand(() =>
                globalActionEntryEvent.Publish(GlobalActionEntryEventSwitch.CalcDrawGroup));

            ClearDrawGroup = new DelegateCommand(() =>
                globalActionEntryEvent.Publish(GlobalActionEntryEventSwitch.ClearDrawGroup));
        }

        /// <summary>
        /// Adds each command only if it is not already registered, so calling this twice with the
        /// same pair leaves one registration of each.
        /// </summary>
        public void RegisterCommands(ICommand save, ICommand cancel)
        {
            if (!Save.RegisteredCommands.Contains(save))
            {
                Save.RegisterCommand(save);
            }
            if (!Cancel.RegisteredCommands.Contains(cancel))
            {
                Cancel.RegisterCommand(cancel);
            }
        }

        public void UnregisterAllCommands()
        {
            // Walks from the last index down, so the indices still to visit stay valid if
            // unregistering shrinks the list.
            for (var index = Save.RegisteredCommands.Count - 1; index >= 0; index--)
            {
                var command = Save.RegisteredCommands[index];
                Save.UnregisterCommand(command);
            }

            for (var index = Cancel.RegisteredCommands.Count - 1; index >= 0; index--)
            {
                var command = Cancel.RegisteredCommands[index];
                Cancel.UnregisterCommand(command);
            }
        }

        /// <summary>
        /// Unlike RegisterCommands, this does no membership check before unregistering.
        /// </summary>
        public void UnregisterCommands(ICommand save, ICommand cancel)
        {
            Save.UnregisterCommand(save);
            Cancel.UnregisterCommand(cancel);
        }
    }
}
