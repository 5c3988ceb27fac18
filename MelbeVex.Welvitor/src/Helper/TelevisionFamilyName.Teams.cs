using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Welvitor.Helper;

public partial class TelevisionFamilyName
{
    /// <summary>
    /// A couple or team has no one family name; its team name stands in for it.
    /// </summary>
    public string Visit(Couple couple)
    {
        return TelevisionNamesGenerator.GetTeamNameFrom(couple);
    }

    public string Visit(Team team)
    {
        return TelevisionNamesGenerator.GetTeamNameFrom(team);
    }

    public string Visit(SynchronizedTeam synchronizedTeam)
    {
        return TelevisionNamesGenerator.GetTeamNameFrom(synchronizedTeam);
    }
}
