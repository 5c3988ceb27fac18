/*
 * Contract for creating top-menu navigation view models and disposing a given navigation item.
 */
namespace MelbeVex.Ui.Infrastructure.ViewModels
{
    public interface ITopMenuNavigationViewModelFactory
    {
        TopMenuNavigationViewModel Create();

        void Dispose(NavigationViewModel topMenuItem);
    }
}
