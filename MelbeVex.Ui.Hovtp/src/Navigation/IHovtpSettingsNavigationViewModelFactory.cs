using MelbeVex.Ui.Hovtp.ViewModels.Navigation;
using MelbeVex.Ui.Infrastructure.ViewModels;

namespace MelbeVex.Ui.Hovtp.Navigation
{
    /// <summary>
    /// Creates and releases the navigation menu item for Hovtp settings.
    /// </summary>
    public interface IHovtpSettingsNavigationViewModelFactory
    {
        /// <summary>
        /// Creates an Hovtp setting item and returns it.
        /// </summary>
        /// <returns>An Hovtp setting item.</returns>
        HovtpSettingsNavigationViewModel CreateHovtpSettingsItem();

        /// <summary>
        /// Dispose an Hovtp item.
        /// </summary>
        /// <param name="item">Hovtp setting item to be disposed.</param>
        void Dispose(NavigationViewModel item);
    }
}
