/*
 * Contract for an object that starts a drag from the DragInfo it is given.
 */
namespace MelbeVex.Ui.Infrastructure.DragDrop
{
    public interface IDragSource
    {
        void StartDrag(DragInfo dragInfo); 
    }
}
