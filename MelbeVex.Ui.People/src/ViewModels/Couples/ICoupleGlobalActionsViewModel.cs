/*
 * Commands for the couples screen: adding, deleting, importing couples and importing planned
 * elements and music, alongside the shared Save and Cancel composites.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using ServiceContracts.Athletes;

namespace MelbeVex.Ui.People.ViewModels.Couples
{
    public interface ICoupleGlobalActionsViewModel : ICompetitorGlobalActionsViewModel
    {
        ICommand AddCouple { get; set; }
        ICommand Delete { get; set; }
        /// <summary>
        /// The parameter type is nullable, so this command can be executed with no
        /// ImportInformation at all.
        /// </summary>
        ICommand<ImportInformation?> ImportCouple { get; set; }
        ICommand ImportPlannedElementsAndMusic { get; set; }
    }
}
