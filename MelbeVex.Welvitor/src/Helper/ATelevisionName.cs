/*
 * Shared base for TV name builders: it joins couple names with the generator's separator, cuts
 * names to a length, and tells whether a person's code is in the Asian swap list.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Athletes;

namespace MelbeVex.Welvitor.Helper;

public abstract class ATelevisionName
{
    protected readonly List<string> AsianNames = new()
    {
        "CHN", "TPE", "HKG", "KOR", "PRK", "DPK", "JPN", "COR"
    };

    protected ATelevisionName(TelevisionNamesGenerator televisionNamesGenerator)
    {
        TelevisionNamesGenerator = televisionNamesGenerator;
    }

    protected TelevisionNamesGenerator TelevisionNamesGenerator { get; }

    protected string GenerateCouple(string coupleLady, string coupleMan)
    {
        return coupleLady + TelevisionNamesGenerator.GetCoupleNameSeparator() + coupleMan;
    }

    protected bool IsAsianSwapName(Person person)
    {
        // A non-empty Nationality wins; otherwise the nation's NOC code is used. With neither,
        // null is looked up and the result is false.
        return AsianNames.Contains(!string.IsNullOrEmpty(person.Nationality) ? person.Nationality : person.Nation?.NocCode);
    }

    protected string Truncate(string name, int maxLength)
    {
        // A null name stays null, and "Smith" with 3 gives "Smi".
        return name?.Length <= maxLength ? name : name?.Substring(0, maxLength);
    }
}
