/*
 * Produces the uppercase television family name for a single athlete, reached through Visit or by
 * the names generator calling GetPersonFamilyName directly. A stored family name is used unless
 * the shared generator forces generated names. In additional-language mode the last name is
 * returned as entered; otherwise it is uppercased and limited by GenerateNameFamily, using this
 * class's length constant and the generator's truncation flag.
 */
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using Single = MelbeVex.Infrastructure.DomainModel.Athletes.Single;

namespace MelbeVex.Welvitor.Helper;

public partial class TelevisionFamilyName : ATelevisionName, ICompetitorVisitor<string>
{
    /// <summary>
    /// A 20-character last name exceeds this limit and goes to Truncate with 18; names of 18 or
    /// fewer characters pass through unchanged.
    /// </summary>
    private const int FAMILY_NAME_LENGTH = 18;

    public TelevisionFamilyName(TelevisionNamesGenerator televisionNamesGenerator) : base(televisionNamesGenerator)
    {
    }

    public string Visit(Single single)
    {
        return GetPersonFamilyName(single.Person);
    }

    public string GetPersonFamilyName(Person person)
    {
        string televisionAdditionalLongName = TelevisionNamesGenerator.GetAdditionalName(person).FamilyName;
        if (!TelevisionNamesGenerator.GeneratedOnly && !string.IsNullOrEmpty(televisionAdditionalLongName))
        {
            return televisionAdditionalLongName;
        }

        if (TelevisionNamesGenerator.AdditionalLanguageMode())
        {
            return person.LastName ?? "";
        }

        televisionAdditionalLongName = GenerateNameFamily(person.LastName?.ToUpper(), FAMILY_NAME_LENGTH);
        return televisionAdditionalLongName;
    }

    private string GenerateNameFamily(string? personLastName, int maxLength)
    {
        if (personLastName?.Length <= maxLength)
        {
            return personLastName;
        }

        // EnableTruncationInfo is set on the shared generator by WithTruncation; when it is on, a
        // cut name ends with "*".
        if (!TelevisionNamesGenerator.EnableTruncationInfo)
        {
            return Truncate(personLastName, maxLength);
        }

        return Truncate(personLastName, maxLength) + "*";
    }
}
