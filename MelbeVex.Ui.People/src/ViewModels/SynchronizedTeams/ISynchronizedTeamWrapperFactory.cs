/*
 * Pairs creating a SynchronizedTeamWrapper from a SynchronizedTeamDto with a Dispose that takes
 * the same wrapper back when it is done.
 */
using ServiceContracts.Athletes.SynchronizedTeams;

namespace MelbeVex.Ui.People.ViewModels.SynchronizedTeams
{
    public interface ISynchronizedTeamWrapperFactory 
    {
        SynchronizedTeamWrapper Create(SynchronizedTeamDto synchronizedTeam);
        void Dispose(SynchronizedTeamWrapper synchronizedTeamWrapper);
    }
}
