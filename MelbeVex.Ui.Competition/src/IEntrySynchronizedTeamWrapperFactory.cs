using ServiceContracts.Athletes.SynchronizedTeams;

namespace MelbeVex.Ui.Competition
{
    /// <summary>
    /// Wrapper of the entry syncronized teams factory
    /// </summary>
    public interface IEntrySynchronizedTeamWrapperFactory
    {
        /// <summary>
        /// Create the wrapper of the synchronized team
        /// </summary>
        /// <param name="synchronizedTeamDto">synchronized team item</param>
        /// <returns>Wrapper of the synchronized team model</returns>
        EntrySynchronizedTeamWrapper Create(SynchronizedTeamDto synchronizedTeamDto);

        /// <summary>
        /// Dispose the wrapper of the synchronized team
        /// </summary>
        /// <param name="synchronizedTeamDto">wrapper of the synchronized team</param>
        void Dispose(EntrySynchronizedTeamWrapper synchronizedTeamDto);
    }
}
