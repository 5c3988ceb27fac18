using MelbeVex.Ui.Hovtp.ViewModels;
using ServiceContracts.Hovtp.Models;

namespace MelbeVex.Ui.Hovtp.Factories
{
    /// <summary>
    /// Creates and releases per-entry setting view models. Callers pair each CreateViewModel with
    /// Dispose.
    /// </summary>
    public interface ICurrentSettingFactory
    {
        /// <summary>
        /// Create a HovtpSettingItem ViewModel.
        /// </summary>
        /// <param name="saveSettingDto"></param>
        /// <returns></returns>
        ICurrentSettingViewModel CreateViewModel(SettingDto saveSettingDto);

        /// <summary>
        /// Dispose a HovtpSettingItem.
        /// </summary>
        /// <param name="currentSettingViewModel"></param>
        void Dispose(ICurrentSettingViewModel currentSettingViewModel);
    }
}
