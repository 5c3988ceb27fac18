/*
 * Windsor typed factory for the draw settings navigation item; Dispose releases any navigation
 * item it created.
 */
using MelbeVex.Ui.Draw.ViewModels.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;

namespace MelbeVex.Ui.Draw.Navigation
{
    public interface IDrawNavigationViewModelFactory
    {
        DrawSettingsNavigationViewModel CreateDrawSettingsItem();

        void Dispose(NavigationViewModel item);
    }
}
