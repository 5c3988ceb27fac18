/*
 * Answers the naming questions of ICommonCodes with fixed competition, venue and location values,
 * and maps a result system code to an event name. CommonCodesSelector resolves it by component
 * name for WinterUniversiade.
 */
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Odf.Builder.Helper
{
    public class CommonCodesUniversiade : CommonCodesBase, ICommonCodes
    {
        public string GetCompetitionName() => "Torino 2025 FISU World University Games";

        public string GetEventName(CompetitionEvent competitionEvent, string resultSystemCode)
        {
            var code = RemoveAllFrom(resultSystemCode);
            // Only the first 22 characters of the processed code are compared, so a shorter code
            // makes Substring throw ArgumentOutOfRangeException.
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
            // Unlisted prefixes such as FSKXSOLDANCE give an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Location and venue share the same code here.
        /// </summary>
        public string GetLocationCode() => "TR2";

        public string GetLocationName() => "Palavela";

        public string GetReportNameFrom(string orisCode, bool isMultiSport = false) => ReportNames.GetReportNameFrom(orisCode, isMultiSport);

        public string GetVenueCode() => "TR2";

        public string GetVenueName() => "Palavela";
    }
}
