/*
 * Synchronized-team screen commands, named with a Command prefix unlike the couple and person
 * interfaces, layered on the shared Save and Cancel composites.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using ServiceContracts.Athletes;

namespace MelbeVex.Ui.People.ViewModels.SynchronizedTeams
{
    public interface ISynchronizedTeamsGlobalActionsViewModel : ICompetitorGlobalActionsViewModel
    {
        ICommand CommandAdd { get; set; }
        ICommand CommandDelete { get; set; }
        /// <summary>
        /// The nullable parameter type lets this import run with no ImportInformation supplied.
        /// </summary>
        ICommand<ImportInformation?> CommandImport { get; set; }
        ICommand CommandImportPlannedElementsAndMusic { get; set; }
    }
}
