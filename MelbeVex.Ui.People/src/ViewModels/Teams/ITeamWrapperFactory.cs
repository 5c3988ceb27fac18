/*
 * Wraps a TeamDto in a TeamWrapper, with Dispose paired with Create for that same wrapper.
 */
using ServiceContracts.Athletes.Teams;

namespace MelbeVex.Ui.People.ViewModels.Teams
{
    public interface ITeamWrapperFactory
    {
        TeamWrapper Create(TeamDto team);
        void Dispose(TeamWrapper teamGeneralWrapper);
    }
}
