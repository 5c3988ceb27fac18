/*
 * Reads and saves additional names, and SaveNames returns the same response type as GetNames.
 * OutputNamesType picks which name form is output.
 */
namespace ServiceContracts.Names
{
    public interface IAdditionalNames
    {
        GetAdditionalNamesResponse GetNames(GetAdditionalNamesRequest request);

        GetAdditionalNamesResponse SaveNames(SaveAdditionalNamesRequest request);
    }

    public enum OutputNamesType
    {
        LongName,

        MediumName,

        ShortName,

        FamilyName,

        TeamName,

        File5,
    }
}
