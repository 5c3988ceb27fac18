using ServiceContracts.Athletes.Teams;

namespace MelbeVex.Ui.Competition
{
    /// <summary>
    /// Wrapper of the entry teams factory
    /// </summary>
    public interface IEntryTeamWrapperFactory
    {
        /// <summary>
        /// Create the wrapper of the team
        /// </summary>
        /// <param name="teamDto">team item</param>
        /// <returns>Wrapper of the team model</returns>
        EntryTeamWrapper Create(TeamDto teamDto);

        /// <summary>
        /// Dispose the wrapper of the team
        /// </summary>
        /// <param name="teamDto">wrapper of the team</param>
        void Dispose(EntryTeamWrapper teamDto);
    }
}
