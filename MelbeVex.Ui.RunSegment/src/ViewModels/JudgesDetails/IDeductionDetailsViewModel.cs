using ServiceContracts.Publisher.LiveScores;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    /// <summary>
    /// Edits deductions and majority deductions for the current performance.
    /// </summary>
    public interface IDeductionDetailsViewModel
    {
        #region Properties

        /// <summary>
        /// Gets a collection with deductions.
        /// </summary>
        ObservableCollection<DeductionViewModel> Deductions { get; }

        /// <summary>
        /// Gets a collection with majority deductions.
        /// </summary>
        ObservableCollection<MajorityDeductionViewModel> MajorityDeductions { get; }

        #endregion

        #region Functions

        /// <summary>
        /// Loads the given details into the Deductions and MajorityDeductions collections.
        /// </summary>
        void SetDeductionDetails(DeductionDetails deductionDetails);
        /// <summary>
        /// Returns whether the current entries may be saved.
        /// </summary>
        bool Verify();
        Task SaveMajorityDeductions();
        #endregion
    }
}
