using MelbeVex.Ui.Competition.ViewModels.Official;
using ServiceContracts.Events.Officials;

namespace MelbeVex.Ui.Competition
{
    /// <summary>
    /// Wrapper of the competitions's official factory
    /// </summary>
    public interface ICompetitionOfficialWrapperFactory
    {
        /// <summary>
        /// Create the wrapper of the competitions's official
        /// </summary>
        /// <param name="official">competitions's official</param>
        /// <returns>Wrapper of the competitions's official</returns>
        CompetitionOfficialWrapper Create(CompetitionOfficialDto official);

        /// <summary>
        /// Dispose the wrapper of the competitions's official 
        /// </summary>
        /// <param name="official">wrapper of the competition's official</param>
        void Dispose(CompetitionOfficialWrapper official);
    }
}
