using System.Collections;
using System.Windows;

namespace MelbeVex.Ui.Infrastructure.DragDrop
{
    /// <summary>
    /// How a drop target shows a pending drop.
    /// </summary>
    public enum DropTargetAdorners
    {
        None,
        Highlight,
        Insert
    }

    /// <summary>
    /// Where dragged data is dropped: the target collection and the index to insert at; the drop
    /// target sets the effects and the adorner.
    /// </summary>
    public class DropInfo
    {
        public DropInfo(object data, IEnumerable targetCollection, int insertIndex, DragInfo dragInfo)
        {
            Data = data;
            TargetCollection = targetCollection;
            InsertIndex = insertIndex;
            DragInfo = dragInfo;
        }

        public object Data { get; }

        public IEnumerable TargetCollection { get; }

        public int InsertIndex { get; }

        public DragInfo DragInfo { get; }

        public DragDropEffects Effects { get; set; }

        public DropTargetAdorners DropTargetAdorner { get; set; }
    }
}
