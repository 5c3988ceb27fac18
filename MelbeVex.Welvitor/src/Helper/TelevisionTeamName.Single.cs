using MelbeVex.Infrastructure.DomainModel.Athletes;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.Welvitor.Helper;

public partial class TelevisionTeamName
{
    /// <summary>
    /// A single skater has no team, so the team name is the skater's family name.
    /// </summary>
    public string Visit(Single single)
    {
        return TelevisionNamesGenerator.GetFamilyNameFrom(single.Person);
    }
}
