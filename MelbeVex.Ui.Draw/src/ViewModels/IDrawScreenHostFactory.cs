/*
 * Windsor typed factory that builds a draw screen host with the given region manager passed in,
 * and releases the host through Dispose.
 */
using MelbeVex.Ui.Draw.Views;
using Prism.Regions;

namespace MelbeVex.Ui.Draw.ViewModels
{
    public interface IDrawScreenHostFactory
    {
        IDrawScreenHost Create(IRegionManager regionManager);

        void Dispose(IDrawScreenHost host);
    }
}
