/*
 * Holds the shared Save and Cancel composites for the teams screen and the Add and Delete commands
 * that TeamsViewModel assigns. The two commands are stored through DevExpress BindableBase
 * properties, so setting them raises change notification for views bound before the assignment.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Common;

namespace MelbeVex.Ui.People.ViewModels.Teams
{
    public class TeamsGlobalActionsViewModel : BindableBase, ITeamsGlobalActionsViewModel
    {
        /// <summary>
        /// DoNotWire keeps the Castle container from property-injecting this command;
        /// TeamsViewModel sets it.
        /// </summary>
        [Castle.Core.DoNotWire]
        public ICommand CommandAdd
        {
            get { return GetProperty(() => CommandAdd); }
            set { SetProperty(() => CommandAdd, value); }
        }

        public AnyCanExecuteCompositeCommand Cancel { get; }

        [Castle.Core.DoNotWire]
        public ICommand CommandDelete
        {
            get { return GetProperty(() => CommandDelete); }
            set { SetProperty(() => CommandDelete, value); }
        }

        public AnyCanExecuteCompositeCommand Save { get; }

        public TeamsGlobalActionsViewModel()
        {
            Save = new AnyCanExecuteCompositeCommand();
            Cancel = new AnyCanExecuteCompositeCommand();
        }

        public void RegisterCommands(ICommand save, ICommand cancel)
        {
            // Repeat registrations of the same command are skipped, so reselecting a team does not
            // add its command twice.
            if (!Save.RegisteredCommands.Contains(save))
            {
                Save.RegisterCommand(save);
            }

            if (!Cancel.RegisteredCommands.Contains(cancel))
            {
                Cancel.RegisterCommand(cancel);
            }
        }

        public void UnregisterCommands(ICommand save, ICommand cancel)
        {
            Save.UnregisterCommand(save);
            Cancel.UnregisterCommand(cancel);
        }
    }
}
