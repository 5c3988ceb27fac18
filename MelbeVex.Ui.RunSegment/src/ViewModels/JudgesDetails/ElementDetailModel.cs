/*
 * Adds a virtual ShownIndex to ElementDetail so the DevExpress POCO proxy can notify on it.
 */
using DevExpress.Mvvm.DataAnnotations;
using ServiceContracts.Publisher.LiveScores;

namespace MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails
{
    [POCOViewModel]
    public class ElementDetailModel : ElementDetail
    {
        public virtual int ShownIndex { get; set; }
    }
}
