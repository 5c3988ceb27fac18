/*
 * Turns figure-skating result system codes and official functions into display names and feed
 * codes for the competition-specific common-code services. Every name lookup first passes the code
 * through RemoveAllFrom, which overwrites the level positions (12–17) and category-order positions
 * (20–21) with dashes. That lets one fixed table entry serve all levels and category orders of a
 * discipline and phase. The season in the event's CompetitionSetting then picks between two
 * tables, and anything unmatched falls out as an empty string. GetLevelName reads the unmasked
 * code through ResultSystemCodeConverter and, for custom levels, SetupManager, so both properties
 * must be set before it runs.
 */
using System;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Parameter;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using SeasonEnum = MelbeVex.Infrastructure.DomainModel.Competition.Season;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Odf.Builder.Helper
{
    /// <summary>
    /// Shared naming logic for the common-code services; each subclass adds competition, venue and
    /// location names, and the event-unit names may be overridden.
    /// </summary>
    public class CommonCodesBase
    {
        public IOrisToReportNames ReportNames { get; set; }

        /// <summary>
        /// Set from outside; GetLevelName dereferences it on every call, so if it is null that call
        /// throws NullReferenceException.
        /// </summary>
        public IResultSystemCodeConverter ResultSystemCodeConverter { get; set; }

        /// <summary>
        /// Consulted only for custom levels, so it may stay null as long as no custom-level code
        /// reaches GetLevelName.
        /// </summary>
        public ISetupManager SetupManager { get; set; }

        /// <summary>
        /// Constant, independent of any event or code.
        /// </summary>
        public string GetDisciplineName() => "Figure Skating";

        /// <summary>
        /// Maps a result system code to the long event-unit name; the wording depends on season,
        /// with Season2022 and later using " - " separators. An unknown code yields an empty
        /// string, not an error.
        /// </summary>
        public virtual string GetEventUnitName(CompetitionEvent competitionEvent, string resultSystemCode)
        {
            // Level and category-order characters are masked first so one case covers every level
            // and category order of the same discipline and phase.
            var code = RemoveAllFrom(resultSystemCode);
            // Enum comparison uses underlying values, so every member whose value is at or above
            // Season2223 gets the dashed wording. A null competitionEvent or CompetitionSetting
            // throws here, and a null code has already thrown inside RemoveCategoryOrder.
            if (competitionEvent.CompetitionSetting.Season >= SeasonEnum.Season2223)
            {
                // Matching is an exact, case-sensitive comparison of the whole masked string.
                // Positions neither mask touches, such as 11, 18, 19 and 22 onward, must already
                // equal the case text, so a code that differs at position 18 returns empty.
                switch (code)
                {
                    // Positions 22–25 carry QUAL or FNL-; in each discipline the QUAL code maps to
                    // the first-segment name and the FNL- code to the second.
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
                    case "FSKXSOLDANCE----------QUAL000100--":
                        return "Solo Ice Dance - Rhythm Dance";
                    case "FSKXSOLDANCE----------FNL-000100--":
                        return "Solo Ice Dance - Free Dance";
                    // The four team segments share discipline and phase text and are told apart
                    // only by positions 26–31 (for example "0001MN" versus "0002LD"), which no
                    // mask touches.
                    case "FSKXTEAM--------------FNL-0001MN--":
                        return "Team Event - Men Single Skating - FS";
                    case "FSKXTEAM--------------FNL-0002LD--":
                        return "Team Event - Women Single Skating - FS";
                    case "FSKXTEAM--------------FNL-0003PR--":
                        return "Team Event - Pair Skating - FS";
                    case "FSKXTEAM--------------FNL-0004DC--":
                        return "Team Event - Ice Dance - FD";
                    case "FSKXTEAM--------------QUAL0001MN--":
                        return "Team Event - Men Single Skating - SP";
                    case "FSKXTEAM--------------QUAL0002LD--":
                        return "Team Event - Women Single Skating - SP";
                    case "FSKXTEAM--------------QUAL0003PR--":
                        return "Team Event - Pair Skating - SP";
                    case "FSKXTEAM--------------QUAL0004DC--":
                        return "Team Event - Ice Dance - RD";
                }
            }
            else
            {
                // Older seasons use the same codes with space-separated names; team segments spell
                // the phase out in full here, unlike the SP/FS and RD/FD forms in the newer table.
                switch (code)
                {
                    case "FSKMSINGLES-----------QUAL000100--":
                        return "Men Single Skating Short Program";
                    case "FSKMSINGLES-----------FNL-000100--":
                        return "Men Single Skating Free Skating";
                    case "FSKWSINGLES-----------QUAL000100--":
                        return "Women Single Skating Short Program";
                    case "FSKWSINGLES-----------FNL-000100--":
                        return "Women Single Skating Free Skating";
                    case "FSKXPAIRS-------------QUAL000100--":
                        return "Pair Skating Short Program";
                    case "FSKXPAIRS-------------FNL-000100--":
                        return "Pair Skating Free Skating";
                    case "FSKXICEDANCE----------QUAL000100--":
                        return "Ice Dance Rhythm Dance";
                    case "FSKXICEDANCE----------FNL-000100--":
                        return "Ice Dance Free Dance";
                    case "FSKXSOLDANCE----------QUAL000100--":
                        return "Solo Ice Dance Rhythm Dance";
                    case "FSKXSOLDANCE----------FNL-000100--":
                        return "Solo Ice Dance Free Dance";
                    case "FSKXTEAM--------------FNL-0001MN--":
                        return "Team Event Men Single Skating Free Skating";
                    case "FSKXTEAM--------------FNL-0002LD--":
                        return "Team Event Women Single Skating Free Skating";
                    case "FSKXTEAM--------------FNL-0003PR--":
                        return "Team Event Pair Skating Free Skating";
                    case "FSKXTEAM--------------FNL-0004DC--":
                        return "Team Event Ice Dance Free Dance";
                    case "FSKXTEAM--------------QUAL0001MN--":
                        return "Team Event Men Single Skating Short Program";
                    case "FSKXTEAM--------------QUAL0002LD--":
                        return "Team Event Women Single Skating Short Program";
                    case "FSKXTEAM--------------QUAL0003PR--":
                        return "Team Event Pair Skating Short Program";
                    case "FSKXTEAM--------------QUAL0004DC--":
                        return "Team Event Ice Dance Rhythm Dance";
                }
            }
            // Also reached for codes shorter than 18 characters, which pass through both masks
            // unchanged and cannot equal any of the 34-character cases.
            return string.Empty;
        }

        /// <summary>
        /// Short form of the event-unit name. From Season2022 the individual events drop the
        /// discipline and keep only the phase, while team units keep the discipline so the four
        /// segments stay distinct.
        /// </summary>
        public virtual string GetEventUnitShortName(CompetitionEvent competitionEvent, string resultSystemCode)
        {
            var code = RemoveAllFrom(resultSystemCode);
            // Same season split and masking as GetEventUnitName; a subclass that overrides only
            // one of the two can make long and short names disagree.
            if (competitionEvent.CompetitionSetting.Season >= SeasonEnum.Season2223)
            {
                // Individual phases collapse to shared text, e.g. the men's and women's short
                // programs both return "Short Program", so this value alone cannot tell those
                // disciplines apart.
                switch (code)
                {
                    case "FSKMSINGLES-----------QUAL000100--":
                        return "Short Program";
                    case "FSKMSINGLES-----------FNL-000100--":
                        return "Free Skating";
                    case "FSKWSINGLES-----------QUAL000100--":
                        return "Short Program";
                    case "FSKWSINGLES-----------FNL-000100--":
                        return "Free Skating";
                    case "FSKXPAIRS-------------QUAL000100--":
                        return "Short Program";
                    case "FSKXPAIRS-------------FNL-000100--":
                        return "Free Skating";
                    case "FSKXICEDANCE----------QUAL000100--":
                        return "Rhythm Dance";
                    case "FSKXICEDANCE----------FNL-000100--":
                        return "Free Dance";
                    case "FSKXSOLDANCE----------QUAL000100--":
                        return "Rhythm Dance";
                    case "FSKXSOLDANCE----------FNL-000100--":
                        return "Free Dance";
                    // Team units keep discipline and phase joined by " - " and spell out the phase
                    // that the long name abbreviates, e.g. "Free Skating" where the long name has
                    // "FS".
                    case "FSKXTEAM--------------FNL-0001MN--":
                        return "Men Single Skating - Free Skating";
                    case "FSKXTEAM--------------FNL-0002LD--":
                        return "Women Single Skating - Free Skating";
                    case "FSKXTEAM--------------FNL-0003PR--":
                        return "Pair Skating - Free Skating";
                    case "FSKXTEAM--------------FNL-0004DC--":
                        return "Ice Dance - Free Dance";
                    case "FSKXTEAM--------------QUAL0001MN--":
                        return "Men Single Skating - Short Program";
                    case "FSKXTEAM--------------QUAL0002LD--":
                        return "Women Single Skating - Short Program";
                    case "FSKXTEAM--------------QUAL0003PR--":
                        return "Pair Skating - Short Program";
                    case "FSKXTEAM--------------QUAL0004DC--":
                        return "Ice Dance - Rhythm Dance";
                }
            }
            else
            {
                // Before Season2223 the individual short names repeat the long names word for
                // word; only the team singles segments differ, abbreviating the phase to FS or SP.
                switch (code)
                {
                    case "FSKMSINGLES-----------QUAL000100--":
                        return "Men Single Skating Short Program";
                    case "FSKMSINGLES-----------FNL-000100--":
                        return "Men Single Skating Free Skating";
                    case "FSKWSINGLES-----------QUAL000100--":
                        return "Women Single Skating Short Program";
                    case "FSKWSINGLES-----------FNL-000100--":
                        return "Women Single Skating Free Skating";
                    case "FSKXPAIRS-------------QUAL000100--":
                        return "Pair Skating Short Program";
                    case "FSKXPAIRS-------------FNL-000100--":
                        return "Pair Skating Free Skating";
                    case "FSKXICEDANCE----------QUAL000100--":
                        return "Ice Dance Rhythm Dance";
                    case "FSKXICEDANCE----------FNL-000100--":
                        return "Ice Dance Free Dance";
                    case "FSKXSOLDANCE----------QUAL000100--":
                        return "Solo Ice Dance Rhythm Dance";
                    case "FSKXSOLDANCE----------FNL-000100--":
                        return "Solo Ice Dance Free Dance";
                    case "FSKXTEAM--------------FNL-0001MN--":
                        return "Team Event Men Single Skating FS";
                    case "FSKXTEAM--------------FNL-0002LD--":
                        return "Team Event Women Single Skating FS";
                    case "FSKXTEAM--------------FNL-0003PR--":
                        return "Team Event Pair Skating Free Skating";
                    case "FSKXTEAM--------------FNL-0004DC--":
                        return "Team Event Ice Dance Free Dance";
                    case "FSKXTEAM--------------QUAL0001MN--":
                        return "Team Event Men Single Skating SP";
                    case "FSKXTEAM--------------QUAL0002LD--":
                        return "Team Event Women Single Skating SP";
                    case "FSKXTEAM--------------QUAL0003PR--":
                        return "Team Event Pair Skating Short Program";
                    case "FSKXTEAM--------------QUAL0004DC--":
                        return "Team Event Ice Dance Rhythm Dance";
                }
            }
            // As in GetEventUnitName, an unmatched or too-short code yields an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Translates an official's function on a segment panel into its feed function code;
        /// functions not listed here give an empty string.
        /// </summary>
        public string GetOdfFunction(SegmentOfficialFunction function)
        {
            // The switch looks only at the enum value; any SegmentOfficialFunction member without
            // a case, or an out-of-range cast value, reaches default.
            switch (function)
            {
                case SegmentOfficialFunction.AssistantTechnicalSpecialist:
                    return "AST_TSP";
                case SegmentOfficialFunction.ReplayOperator:
                    return "ROP";
                case SegmentOfficialFunction.Judge:
                    return "JU";
                case SegmentOfficialFunction.Referee:
                    return "RE";
                case SegmentOfficialFunction.TechnicalController:
                    return "TCH_CTR";
                case SegmentOfficialFunction.TechnicalSpecialist:
                    return "TCH_SPC";
                case SegmentOfficialFunction.DataOperator:
                    return "DOP";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Builds the level prefix for event names, with a trailing space so callers can
        /// concatenate directly. Senior gets no prefix, so senior events read as just "Men",
        /// "Pairs" and so on.
        /// </summary>
        protected string GetLevelName(CompetitionEvent competitionEvent, string resultSystemCode)
        {
	        // Takes the code as given; passing a RemoveAllFrom result would hand the converter
	        // dashes at positions 12–17.
	        var level = ResultSystemCodeConverter.ConvertToCategoryLevel(resultSystemCode);

	        // For a custom level the name comes from the setup; if none is found the null name
	        // turns into a lone space, which TrimStart below removes.
	        var name = level switch
	        {
		        MelbeVex.Infrastructure.DomainModel.Competition.Category.Levels.Senior => string.Empty,
		        MelbeVex.Infrastructure.DomainModel.Competition.Category.Levels.Custom => SetupManager.GetCustomLevel(
		        competitionEvent, resultSystemCode)?.Name + " ",
		        _ => level.GetDescriptionValue() + " "
	        };
	        
            // Example: Senior gives "" and stays "". A custom level with no setup entry gives " "
            // and becomes "". Any other level gives its description plus a space, which is kept
            // unless the description itself starts with whitespace.
            return name.TrimStart();
        }

        /// <summary>
        /// Masks both the category order and the level type, giving the level-neutral code that all
        /// switch tables compare against.
        /// </summary>
        protected string RemoveAllFrom(string resultSystemCode)
        {
            // The two masks write disjoint positions, so their order does not change the result. A
            // code of 18 to 21 characters gets only the level mask, and one under 18 gets neither.
            return RemoveLevelType(RemoveCategoryOrder(resultSystemCode));
        }

        /// <summary>
        /// Overwrites positions 20 and 21 with dashes. Codes shorter than 22 characters are
        /// returned unchanged, and a later Substring(0, 22) on such a code throws.
        /// </summary>
        protected string RemoveCategoryOrder(string resultSystemCode)
        {
            // Keeps the writes to indices 20 and 21 in range; without it a short code would throw
            // IndexOutOfRangeException.
            if (resultSystemCode.Length < 22)
            {
                return resultSystemCode;
            }

            // ToCharArray works on a copy, so the caller's string is left untouched and a new
            // string is returned.
            var characters = resultSystemCode.ToCharArray();
            // Only these two positions change; a 34-character code stays 34 characters long.
            characters[20] = '-';
            characters[21] = '-';
            return new string(characters);
        }

        /// <summary>
        /// Overwrites positions 12 to 17 with dashes, e.g. a singles code becomes
        /// "FSKMSINGLES-----------" up to position 21. Codes shorter than 18 characters pass
        /// through unchanged.
        /// </summary>
        private static string RemoveLevelType(string resultSystemCode)
        {
            // Length 18 is the minimum that makes index 17 valid.
            if (resultSystemCode.Length < 18)
            {
                return resultSystemCode;
            }

            // Same copy-and-replace approach as RemoveCategoryOrder; static because it reads no
            // instance state.
            var characters = resultSystemCode.ToCharArray();
            characters[12] = '-';
            characters[13] = '-';
            characters[14] = '-';
            characters[15] = '-';
            characters[16] = '-';
            characters[17] = '-';
            return new string(characters);
        }
    }
}
