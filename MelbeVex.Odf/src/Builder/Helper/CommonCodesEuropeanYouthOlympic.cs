/*
 * Answers the naming questions of ICommonCodes with fixed competition, venue and location values,
 * and maps a result system code to an event name. CommonCodesSelector resolves it by component
 * name for EuropeanYouthOlympicGames.
 */
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Odf.Builder.Helper
{
    public class CommonCodesEuropeanYouthOlympic : CommonCodesBase, ICommonCodes
    {
        public string GetCompetitionName() => "Lillehammer 2016 Winter Youth Olympic Games";

        public string GetEventName(CompetitionEvent competitionEvent, string resultSystemCode)
        {
            var code = RemoveAllFrom(resultSystemCode);
            // Only the first 22 characters of the code returned by RemoveAllFrom are compared, so
            // a shorter code makes Substring throw ArgumentOutOfRangeException.
            switch (code.Substring(0, 22))
            {
                case "FSKMSINGLES-----------":
                    return "Men Single Skating";
                case "FSKWSINGLES-----------":
                    return "Ladies Single Skating";
                case "FSKXPAIRS-------------":
                    return "Pair Skating";
                case "FSKXICEDANCE----------":
                    return "Ice Dance";
                case "FSKXTEAM--------------":
                    return "Team Event";
            }
            // Unlisted prefixes, such as FSKXSOLDANCE or FSKXSYNCHRON codes, give an empty string.
            return string.Empty;
        }

        public string GetLocationCode() => "YE5";

        public string GetLocationName() => "Yenisehir Ice Rink (500)";

        public string GetReportNameFrom(string orisCode, bool isMultiSport = false) => ReportNames.GetReportNameFrom(orisCode, isMultiSport);

        public string GetVenueCode() => "YEN";

        public string GetVenueName() => "Yenisehir Ice Rink";
    }
}
