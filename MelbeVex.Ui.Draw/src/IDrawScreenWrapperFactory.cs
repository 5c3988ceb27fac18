/*
 * Windsor typed factory: Create builds a wrapper for a Windows Forms screen, and Dispose releases
 * it.
 */
using MelbeVex.Ui.Draw.ViewModels;
using System.Windows.Forms;

namespace MelbeVex.Ui.Draw
{
    public interface IDrawScreenWrapperFactory
    {
        DrawScreenWrapper Create(Screen screen);

        void Dispose(DrawScreenWrapper wrapper);
    }
}
