/*
 * Supplies fixed competition, venue and location values for YouthOlympicWinterGames and turns
 * result system codes into display names without any level prefix. GetEventName keys on the first
 * 22 characters of the processed code, GetEventUnitName on the whole processed code, and
 * GetEventUnitShortName returns the unit name unchanged.
 */
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Odf.Builder.Helper
{
    public class CommonCodesYouthOlympic : CommonCodesBase, ICommonCodes
    {
        public string GetCompetitionName() => "Gangwon 2024 Winter Youth Olympic Games";

        public string GetEventName(CompetitionEvent competitionEvent, string resultSystemCode)
        {
            var code = RemoveAllFrom(resultSystemCode);
            // Codes shorter than 22 characters after processing make Substring throw, and unlisted
            // prefixes give an empty string.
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
            return string.Empty;
        }

        /// <summary>
        /// Unit names read as event name, a dash and the segment, so for
        /// FSKWSINGLES-----------QUAL000100-- the result is Women Single Skating - Short Program.
        /// </summary>
        public override string GetEventUnitName(CompetitionEvent competitionEvent, string resultSystemCode)
        {
            var code = RemoveAllFrom(resultSystemCode);
            // Matching is exact on the whole processed code, so any extra or different trailing
            // characters miss every case.
            switch (code)
            {
                case "FSKMSINGLES-----------QUAL000100--":
                    return "Men Single Skating - Short Program";
                case "FSKMSINGLES-----------FNL-000100--":
                    return "Men Single Skating - Free Skating";
                case "FSKWSINGLES-----------QUAL000100--":
                    return "Women Single Skating - Short Program";
                case "FSKWSINGLES-----------FNL-000100--":
                    return "Women Single Skating - Free Skating";
                case "FSKXPAIRS-------------QUAL000100--":
                    return "Pair Skating - Short Program";
                case "FSKXPAIRS-------------FNL-000100--":
                    return "Pair Skating - Free Skating";
                case "FSKXICEDANCE----------QUAL000100--":
                    return "Ice Dance - Rhythm Dance";
                case "FSKXICEDANCE----------FNL-000100--":
                    return "Ice Dance - Free Dance";
                // Only the free segments of the team event are listed, so team QUAL codes and
                // pattern dance codes fall through to an empty string.
                case "FSKXTEAM--------------FNL-0001MN--":
                    return "Team Event - Men Single Skating - Free Skating";
                case "FSKXTEAM--------------FNL-0002LD--":
                    return "Team Event - Women Single Skating - Free Skating";
                case "FSKXTEAM--------------FNL-0003PR--":
                    return "Team Event - Pair Skating - Free Skating";
                case "FSKXTEAM--------------FNL-0004DC--":
                    return "Team Event - Ice Dance - Free Dance";
            }
            return string.Empty;
        }

        /// <summary>
        /// Delegates to GetEventUnitName, so the short name equals the full dashed name.
        /// </summary>
        public override string GetEventUnitShortName(CompetitionEvent competitionEvent, string resultSystemCode)
        {
            return GetEventUnitName(competitionEvent, resultSystemCode);
        }

        public string GetLocationCode() => "GIA";

        public string GetLocationName() => "Gangneung Ice Arena";

        /// <summary>
        /// Report names come from the shared ReportNames lookup, with isMultiSport passed through.
        /// </summary>
        public string GetReportNameFrom(string orisCode, bool isMultiSport = false) => ReportNames.GetReportNameFrom(orisCode, isMultiSport);

        public string GetVenueCode() => "GIA";

        public string GetVenueName() => "Gangneung Ice Arena";
    }
}
