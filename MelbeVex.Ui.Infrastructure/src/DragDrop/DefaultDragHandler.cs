/*
 * Packs the dragged source items into drag data, a single item as itself and several as a typed
 * list, then offers copy or move when there is data.
 */
using System.Linq;
using System.Windows;
using MelbeVex.Ui.Infrastructure.Common;

namespace MelbeVex.Ui.Infrastructure.DragDrop
{
    public class DefaultDragHandler : IDragSource
    {
        public virtual void StartDrag(DragInfo dragInfo)
        {
            var count = dragInfo.SourceItems.Cast<object>().Count();
            if (count == 1)
            {
                dragInfo.Data = dragInfo.SourceItems.Cast<object>().First();
            }
            else if (count > 1)
            {
                dragInfo.Data = TypeUtilities.CreateDynamicallyTypedList(dragInfo.SourceItems);
            }
            // With zero items, Data keeps its prior value; if that is null, no effect is offered.
            dragInfo.Effects = dragInfo.Data != null ? DragDropEffects.Copy | DragDropEffects.Move : DragDropEffects.None;
        }
    }
}
