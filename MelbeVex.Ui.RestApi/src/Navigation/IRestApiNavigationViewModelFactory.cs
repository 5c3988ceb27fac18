/*
 * Creates the LANROTRO API navigation item and hands navigation items back for release, with
 * Windsor supplying the implementation.
 */
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.RestApi.ViewModels.Navigation;

namespace MelbeVex.Ui.RestApi.Navigation
{
    public interface IRestApiNavigationViewModelFactory
    {
        ApiNavigationViewModel CreateRestApiItem();
        void Dispose(NavigationViewModel navigationItem);
    }
}
