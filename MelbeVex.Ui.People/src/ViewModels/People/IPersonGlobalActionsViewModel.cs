/*
 * Commands for the people screen: adding, deleting, importing people and importing planned
 * elements and music, on top of the shared Save and Cancel composites.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using ServiceContracts.Athletes;

namespace MelbeVex.Ui.People.ViewModels.People
{
    public interface IPersonGlobalActionsViewModel : ICompetitorGlobalActionsViewModel
    {
        ICommand AddPerson { get; set; }
        ICommand Delete { get; set; }
        /// <summary>
        /// The parameter type is nullable, so the command can be invoked without any
        /// ImportInformation.
        /// </summary>
        ICommand<ImportInformation?> ImportPeople { get; set; }
        ICommand ImportPlannedElementsAndMusic { get; set; }
    }
}
