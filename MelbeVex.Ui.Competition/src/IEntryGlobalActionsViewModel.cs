using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.Common;

namespace MelbeVex.Ui.Competition
{
    /// <summary>
    /// Interface for EntryGlobalActionsViewModel
    /// </summary>
    public interface IEntryGlobalActionsViewModel
    {
        /// <summary>
        /// Command for Cancel action
        /// </summary>
        AnyCanExecuteCompositeCommand Cancel { get; }
        /// <summary>
        /// Command for Save action
        /// </summary>
        AnyCanExecuteCompositeCommand Save { get; }

        /// <summary>
        /// Register the specified commands
        /// </summary>
        /// <param name="save">Command that saves changes for an entry</param>
        /// <param name="cancel">Command that cancels changes for an entry</param>
        void RegisterCommands(ICommand save, ICommand cancel);

        /// <summary>
        /// Unregister the specified commands
        /// </summary>
        /// <param name="save">Command that saves changes for an entry</param>
        /// <param name="cancel">Command that cancels changes for an entry</param>
        void UnregisterCommands(ICommand save, ICommand cancel);

        /// <summary>
        /// Unregisters all the commands.
        /// </summary>
        void UnregisterAllCommands();
    }
}
