/*
 * Builds event and event unit names for championship-style competitions from result system codes,
 * prefixing each with the text GetLevelName returns. GetEventName matches the first 22 characters
 * of the processed code, GetEventUnitName matches the whole code, and GetEventUnitShortName reuses
 * it. CommonCodesSelector sends here every type that has no class of its own.
 */
using System;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Odf.Builder.Helper
{
    public class CommonCodesServiceEvent : CommonCodesBase, ICommonCodes
    {
        public string GetCompetitionName()
        {
	        // The year comes from the local clock at call time, so the same data yields a
	        // different name in a new year.
	        return $"ISU Competition <Country> {DateTime.Now.Year}";
        }

        public string GetEventName(CompetitionEvent competitionEvent, string resultSystemCode)
        {
            // The level text is joined with no separator, so any spacing must come from
            // GetLevelName. For a men's code the result is that text followed directly by Men.
            var name = GetLevelName(competitionEvent, resultSystemCode);
            var code = RemoveAllFrom(resultSystemCode);
            // Only the 22-character prefix is compared, so a processed code shorter than that
            // makes Substring throw, and unmatched prefixes fall through to an empty string.
            switch (code.Substring(0, 22))
            {
                case "FSKMSINGLES-----------":
                    return name + "Men";
                case "FSKWSINGLES-----------":
                    return name + "Women";
                case "FSKXPAIRS-------------":
                    return name + "Pairs";
                case "FSKXICEDANCE----------":
                    return name + "Ice Dance";
                case "FSKXSOLDANCE----------":
                    return name + "Solo Ice Dance";
                case "FSKXSYNCHRON----------":
                    return name + "Synchronized Skating";
                case "FSKXTEAM--------------":
                    return name + "Team Event";
            }
            return string.Empty;
        }

        public override string GetEventUnitName(CompetitionEvent competitionEvent, string resultSystemCode)
        {
            var name = GetLevelName(competitionEvent, resultSystemCode);
            var code = RemoveAllFrom(resultSystemCode);
            // The whole processed code must match exactly, including the phase segment such as
            // QUAL or FNL- and the trailing characters, unlike the prefix match in GetEventName.
            switch (code)
            {
                case "FSKMSINGLES-----------QUAL000100--":
                    return name + "Men Short Program";
                case "FSKMSINGLES-----------FNL-000100--":
                    return name + "Men Free Skating";
                case "FSKWSINGLES-----------QUAL000100--":
                    return name + "Women Short Program";
                case "FSKWSINGLES-----------FNL-000100--":
                    return name + "Women Free Skating";
                case "FSKXPAIRS-------------QUAL000100--":
                    return name + "Pairs Short Program";
                case "FSKXPAIRS-------------FNL-000100--":
                    return name + "Pairs Free Skating";
                case "FSKXICEDANCE----------QUAL000100--":
                    return name + "Ice Dance Rhythm Dance";
                case "FSKXICEDANCE----------FNL-000100--":
                    return name + "Ice Dance Free Dance";
                // The 0001 and 0002 pattern dance codes share one name, so the two segments are
                // not told apart in the output.
                case "FSKXICEDANCE----------QUAL0001PD--":
                case "FSKXICEDANCE----------QUAL0002PD--":
                    return name + "Ice Dance Pattern Dance (Without Key Points)";
                case "FSKXICEDANCE----------QUAL0001PK--":
                case "FSKXICEDANCE----------QUAL0002PK--":
                    return name + "Ice Dance Pattern Dance (With Key Points)";
                case "FSKXSOLDANCE----------QUAL000100--":
                    return name + "Solo Ice Dance Rhythm Dance";
                case "FSKXSOLDANCE----------FNL-000100--":
                    return name + "Solo Ice Dance Free Dance";
                case "FSKXSOLDANCE----------QUAL0001PD--":
                case "FSKXSOLDANCE----------QUAL0002PD--":
                    return name + "Solo Ice Dance Pattern Dance (Without Key Points)";
                case "FSKXSOLDANCE----------QUAL0001PK--":
                case "FSKXSOLDANCE----------QUAL0002PK--":
                    return name + "Solo Ice Dance Pattern Dance (With Key Points)";
                case "FSKXSYNCHRON----------QUAL000100--":
                    return name + "Synchronized Skating Short Program";
                case "FSKXSYNCHRON----------FNL-000100--":
                    return name + "Synchronized Skating Free Skating";
                // Team Event units put the fixed text Team Event before the level text, whereas
                // every other unit starts with the level text.
                case "FSKXTEAM--------------FNL-0001MN--":
                    return "Team Event " + name + "Men Free Skating";
                case "FSKXTEAM--------------FNL-0002LD--":
                    return "Team Event " + name + "Women Free Skating";
                case "FSKXTEAM--------------FNL-0003PR--":
                    return "Team Event " + name + "Pairs Free Skating";
                case "FSKXTEAM--------------FNL-0004DC--":
                    return "Team Event " + name + "Ice Dance Free Dance";
                case "FSKXTEAM--------------QUAL0001MN--":
                    return "Team Event " + name + "Men Short Program";
                case "FSKXTEAM--------------QUAL0002LD--":
                    return "Team Event " + name + "Women Short Program";
                case "FSKXTEAM--------------QUAL0003PR--":
                    return "Team Event " + name + "Pairs Short Program";
                case "FSKXTEAM--------------QUAL0004DC--":
                    return "Team Event " + name + "Ice Dance Rhythm Dance";
            }
            // Any code without an exact case, for example a team code with a different segment
            // number, yields an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Returns the full unit name, so callers get the same string for the short and long forms.
        /// </summary>
        public override string GetEventUnitShortName(CompetitionEvent competitionEvent, string resultSystemCode)
        {
            return GetEventUnitName(competitionEvent, resultSystemCode);
        }

        public string GetLocationCode() => "FSR";

        public string GetLocationName() => "Figure Skating Rink";

        /// <summary>
        /// Report names come from the shared ReportNames lookup, with isMultiSport passed through
        /// unchanged and false by default.
        /// </summary>
        public string GetReportNameFrom(string orisCode, bool isMultiSport = false) => ReportNames.GetReportNameFrom(orisCode, isMultiSport);

        public string GetVenueCode() => "FSR";

        public string GetVenueName() => "Figure Skating Rink";
    }
}
