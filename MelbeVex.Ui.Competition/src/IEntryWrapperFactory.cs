using ServiceContracts.Athletes;
using ServiceContracts.Events;

namespace MelbeVex.Ui.Competition
{
    /// <summary>
    /// Wrapper of the entry person factory
    /// </summary>
    public interface IEntryWrapperFactory
    {
        /// <summary>
        /// Create the wrapper of the people
        /// </summary>
        /// <param name="personDto">people item</param>
        /// <param name="additionalLanguage">event's additional language</param>
        /// <returns>Wrapper of the person model</returns>
        EntryWrapper Create(PersonDto personDto, AdditionalLanguage additionalLanguage);

        /// <summary>
        /// Dispose the wrapper of the people
        /// </summary>
        /// <param name="personDto">wrapper of the people</param>
        void Dispose(EntryWrapper personDto);
    }
}
