using ServiceContracts.Events;
using ServiceContracts.Events.Parameter;

namespace MelbeVex.Ui.Competition.ViewModels.Competition
{
    /// <summary>
    /// Interface for SetupWrapperFactory
    /// </summary>
    public interface ISetupWrapperFactory
    {
        /// <summary>
        ///  Creates a SetupWrapper.
        /// </summary>
        /// <param name="competitionParameterDto">competitionParameterDto</param>
        /// <param name="competitionDetailsDto">competitionDetailsDto</param>
        /// <returns>SetupWrapper</returns>
        SetupWrapper Create(CompetitionParameterDto competitionParameterDto, CompetitionDetailsDto competitionDetailsDto);
        /// <summary>
        /// Dispose the SetupWrapper
        /// </summary>
        /// <param name="wrapper">SetupWrapper</param>
        void Dispose(SetupWrapper wrapper);
    }
}
