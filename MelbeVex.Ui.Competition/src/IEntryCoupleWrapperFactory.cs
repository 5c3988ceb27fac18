using ServiceContracts.Athletes.Couples;

namespace MelbeVex.Ui.Competition
{
    /// <summary>
    /// Wrapper of the entry Couple factory
    /// </summary>
    public interface IEntryCoupleWrapperFactory
    {
        /// <summary>
        /// Create the wrapper of the Couple
        /// </summary>
        /// <param name="coupleDto">Couple item</param>
        /// <returns>Wrapper of the person model</returns>
        EntryCoupleWrapper Create(CoupleDto coupleDto);

        /// <summary>
        /// Dispose the wrapper of the people
        /// </summary>
        /// <param name="coupleDto">wrapper of the people</param>
        void Dispose(EntryCoupleWrapper coupleDto);
    }
}
