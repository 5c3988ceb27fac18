/*
 * Team screen commands: just add and delete with no import commands, on top of the shared Save and
 * Cancel composites.
 */
using System.Windows.Input;
using DevExpress.Mvvm;

namespace MelbeVex.Ui.People.ViewModels.Teams
{
    public interface ITeamsGlobalActionsViewModel : ICompetitorGlobalActionsViewModel
    {
        ICommand CommandAdd { get; set; }
        ICommand CommandDelete { get; set; }
    }
}
