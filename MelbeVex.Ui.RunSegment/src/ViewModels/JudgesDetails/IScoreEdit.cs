/*
 * Contract for editing element and component score rows: add an element, insert planned elements,
 * save with optional verification, or verify. Separate flags track unsaved bonus and variety bonus
 * changes.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    public interface IScoreEdit
    {
        #region Properties

        ObservableCollection<ComponentScoreRowPresentationViewModel> ComponentScores { get; }
        ObservableCollection<ElementScoreRowPresentationViewModel> ElementScores { get; }
        bool IsBonusDirty { get; set; }
        bool IsVarietyBonusDirty { get; set; }

        #endregion

        #region Functions

        void AddNewElement();
        Task InsertPlannedElements();

        Task Save(bool verify = false);

        Task Verify();
        #endregion
    }
}
