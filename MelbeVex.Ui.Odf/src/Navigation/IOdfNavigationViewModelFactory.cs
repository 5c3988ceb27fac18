/*
 * Creates the ODF navigation view model and disposes a given top menu item.
 */
using MelbeVex.Ui.Odf.ViewModels.Navigation;

namespace MelbeVex.Ui.Odf.Navigation
{
    public interface IOdfNavigationViewModelFactory
    {
        OdfNavigationViewModel Create();

        void Dispose(MelbeVex.Ui.Infrastructure.ViewModels.NavigationViewModel topMenuItem);
    }
}
