/*
 * Holds the shared Save and Cancel composite commands for the synchronized-teams screen, plus the
 * Add, Delete and two import commands that SynchronizedTeamsViewModel assigns in its constructor.
 * The selected team's own save and cancel commands are added with RegisterCommands and removed
 * with UnregisterCommands as the selection changes.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelbeVex.Ui.Infrastructure.Common;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Prism.Events;
using ServiceContracts.Athletes;

namespace MelbeVex.Ui.People.ViewModels.SynchronizedTeams
{
    public class SynchronizedTeamsGlobalActionsViewModel : ExtendedBaseViewModel, ISynchronizedTeamsGlobalActionsViewModel
    {
        public AnyCanExecuteCompositeCommand Cancel { get; }

        /// <summary>
        /// DoNotWire keeps the Castle container from property-injecting this command; the owning
        /// list view model sets it instead.
        /// </summary>
        [Castle.Core.DoNotWire]
        public ICommand CommandAdd { get; set; }

        [Castle.Core.DoNotWire]
        public ICommand CommandDelete { get; set; }

        [Castle.Core.DoNotWire]
        public ICommand<ImportInformation?> CommandImport { get; set; }

        [Castle.Core.DoNotWire]
        public ICommand CommandImportPlannedElementsAndMusic { get; set; }

        public IEventAggregator EventAggregator { get; set; }

        public AnyCanExecuteCompositeCommand Save { get; }

        public SynchronizedTeamsGlobalActionsViewModel()
        {
            Save = new AnyCanExecuteCompositeCommand();
            Cancel = new AnyCanExecuteCompositeCommand();
        }

        public void RegisterCommands(ICommand save, ICommand cancel)
        {
            // The Contains checks make repeated registration of the same command a no-op, so a
            // command sits in each composite at most once.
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
