using System.Collections;
using System.Windows;

namespace MelbeVex.Ui.Infrastructure.DragDrop
{
    /// <summary>
    /// What is dragged: the dragged items, the collection they come from, and what the drag
    /// source sets as data and allowed effects.
    /// </summary>
    public class DragInfo
    {
        public DragInfo(IEnumerable sourceCollection, IEnumerable sourceItems)
        {
            SourceCollection = sourceCollection;
            SourceItems = sourceItems;
        }

        public IEnumerable SourceCollection { get; }

        public IEnumerable SourceItems { get; }

        public object Data { get; set; }

        public DragDropEffects Effects { get; set; }
    }
}
