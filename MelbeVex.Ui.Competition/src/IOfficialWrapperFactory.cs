using MelbeVex.Ui.Competition.ViewModels.Official;
using ServiceContracts.Athletes;
using ServiceContracts.Events;

namespace MelbeVex.Ui.Competition
{
    /// <summary>
    /// Wrapper of the official person factory
    /// </summary>
    public interface IOfficialWrapperFactory
    {
        /// <summary>
        /// Create the wrapper of the official
        /// </summary>
        /// <param name="personDto">official item</param>
        /// <param name="additionalLanguage">event's additional language</param>
        /// <returns>Wrapper of the official model</returns>
        OfficialWrapper Create(PersonDto personDto, AdditionalLanguage additionalLanguage);

        /// <summary>
        /// Dispose the wrapper of the official
        /// </summary>
        /// <param name="personDto">wrapper of the official</param>
        void Dispose(OfficialWrapper personDto);
    }
}
