/*
 * Answers the naming questions of ICommonCodes with fixed competition, venue and location values,
 * and maps a result system code to an event name. CommonCodesSelector resolves it by component
 * name for OlympicWinterGames, and unit names come from CommonCodesBase because none are
 * overridden here.
 */
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Odf.Builder.Helper
{
    public class CommonCodesOlympic : CommonCodesBase, ICommonCodes
    {
        public string GetCompetitionName() => "Calrivan Cortina 2026 Olympic Winter Games";

        public string GetEventName(CompetitionEvent competitionEvent, string resultSystemCode)
        {
            var code = RemoveAllFrom(resultSystemCode);
            // Matching uses only the first 22 characters, so a code shorter than that throws
            // ArgumentOutOfRangeException from Substring.
            switch (code.Substring(0, 22))
            {
                case "FSKMSINGLES-----------":
                    return "Men Single Skating";
                case "FSKWSINGLES-----------":
                    return "Women Single Skating";
                case "FSKXPAIRS-------------":
                    return "Pair Skating";
                case "FSKXICEDANCE----------":
                    return "Ice Dance";
                case "FSKXTEAM--------------":
                    return "Team Event";
            }
            // Unlisted prefixes give an empty string.
            return string.Empty;
        }

        public string GetLocationCode() => "MSC";

        public string GetLocationName() => "Calrivan MSK-Competition Rink";

        public string GetReportNameFrom(string orisCode, bool isMultiSport = false) => ReportNames.GetReportNameFrom(orisCode, isMultiSport);

        public string GetVenueCode() => "MSK";

        public string GetVenueName() => "Calrivan Ice Skating Arena";
    }
}
