using System.Windows.Input;
using DevExpress.Mvvm;
using ServiceContracts.Athletes;

namespace MelbeVex.Ui.Competition.ViewModels.Competition
{
    /// <summary>
    /// Interface for a flexible competition data 
    /// </summary>
    public interface IFlexibleCompetitionDataViewModel
    {
        /// <summary>
        /// Setup wrapper
        /// </summary>        
        SetupWrapper SetupWrapper { get; set; }
        /// <summary>
        /// Command for remove setup 
        /// </summary>
        ICommand CommandDeleteSetup { get; }
        /// <summary>
        /// Command for remove validation
        /// </summary>
        ICommand CommandDeleteValidation { get; }
        /// <summary>
        /// Command for import
        /// </summary>
        ICommand<ImportInformation?> CommandImport { get; }
    }
}
