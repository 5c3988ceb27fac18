namespace ServiceContracts.Names
{
    /// <summary>
    /// Reads and saves additional names; saving returns the names in the same type as reading.
    /// </summary>
    public interface IAdditionalNames
    {
        GetAdditionalNamesResponse GetNames(GetAdditionalNamesRequest request);

        GetAdditionalNamesResponse SaveNames(SaveAdditionalNamesRequest request);
    }

    /// <summary>
    /// Which name form is used for output.
    /// </summary>
    public enum OutputNamesType
    {
        LongName,

        MediumName,

        ShortName,

        FamilyName,

        TeamName,

        File5,
        FirstName = 6,
        FullName1 = 7,
        MediaFullName = 8,
        Scoreboard = 9,
        Scoreboard1 = 10,
        Scoreboard2 = 11,
    }
}
