using ServiceContracts.Events.Entries;

namespace MelbeVex.Ui.Competition
{
    /// <summary>
    /// Wrapper of the entry Lists factory
    /// </summary>
    public interface IEntryListWrapperFactory
    {
        /// <summary>
        /// Create the wrapper of the people
        /// </summary>
        /// <param name="entryDto">people item</param>
        /// <returns>Wrapper of the person model</returns>
        EntryListWrapper Create(SaveEntryDto entryDto);

        /// <summary>
        /// Dispose the wrapper of the people
        /// </summary>
        /// <param name="entryListWrapper">wrapper of the people</param>
        void Dispose(EntryListWrapper entryListWrapper);
    }
}
