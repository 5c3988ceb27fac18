/*
 * Contract for a view that holds deduction and majority-deduction rows, saves them asynchronously
 * and can be told to show the deductions.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    public interface IDeductionSave
    {
        #region Properties

        ObservableCollection<DeductionViewModel> Deductions { get; }
        ObservableCollection<MajorityDeductionViewModel> MajorityDeductions { get; }

        #endregion

        #region Functions

        Task Save();

        void ShowDeductions();
        #endregion
    }
}
