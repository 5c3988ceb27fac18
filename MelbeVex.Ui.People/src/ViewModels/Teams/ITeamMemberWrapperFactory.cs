/*
 * Creates a TeamMemberWrapper for a given TeamMemberDto, and Dispose takes back a wrapper that
 * Create produced.
 */
using ServiceContracts.Athletes.Teams;

namespace MelbeVex.Ui.People.ViewModels.Teams
{
    public interface ITeamMemberWrapperFactory
    {
        TeamMemberWrapper Create(TeamMemberDto teamMember);
        void Dispose(TeamMemberWrapper teamMemberWrapper);
    }
}
