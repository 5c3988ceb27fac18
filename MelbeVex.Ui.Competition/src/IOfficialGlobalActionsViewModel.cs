using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.Common;

namespace MelbeVex.Ui.Competition
{
    /// <summary>
    /// Interface IOfficialGlobalActionsViewModel
    /// </summary>
    public interface IOfficialGlobalActionsViewModel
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
        /// <param name="save">Command that saves changes for an official</param>
        /// <param name="cancel">Command that cancels changes for an official</param>
        void RegisterCommands(ICommand save, ICommand cancel);

        /// <summary>
        /// Unregister the specified commands
        /// </summary>
        /// <param name="save">Command that saves changes for an official</param>
        /// <param name="cancel">Command that cancels changes for an official</param>
        void UnregisterCommands(ICommand save, ICommand cancel);
    }
}
