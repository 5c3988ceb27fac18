/*
 * Common base for each competitor kind's global actions: Save and Cancel are composite commands,
 * and RegisterCommands and UnregisterCommands each take a save and cancel pair.
 */
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure.Common;

namespace MelbeVex.Ui.People.ViewModels
{
    public interface ICompetitorGlobalActionsViewModel
    {
        AnyCanExecuteCompositeCommand Cancel { get; }
        AnyCanExecuteCompositeCommand Save { get; }

        void RegisterCommands(ICommand save, ICommand cancel);
        void UnregisterCommands(ICommand save, ICommand cancel);
    }
}
