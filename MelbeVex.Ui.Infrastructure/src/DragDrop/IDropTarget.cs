/*
 * Contract for a drop target, called while an item is dragged over it and when it is dropped.
 */
namespace MelbeVex.Ui.Infrastructure.DragDrop
{
    public interface IDropTarget
    { 
        void DragOver(DropInfo dropInfo); 

        void Drop(DropInfo dropInfo); 
    }
}
