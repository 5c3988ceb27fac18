/*
 * Turns a report code template into the code printed on a given list. It either fills the
 * template's "*" placeholder or, for older youth events, swaps in a fixed code. Each public method
 * reaches the competition setting through the category or segment parent chain and checks youth
 * status, season and team or segment kind. string.Replace substitutes every asterisk, so a
 * template without one comes back unchanged.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Print;

namespace MelbeVex.Print.Extensions
{
    public static class OrisCodeExt
    {
        public static string GetForEntryListByEvent(this string orisCode, Category category)
        {
            CompetitionSetting competitionSetting = category.ParentEvent.CompetitionSetting;
            // Seasons before Season09 remove the asterisk and later seasons turn it into "1". A
            // template "X*" becomes "X" or "X1".
            return orisCode.Replace("*", competitionSetting.Season < Season.Season09 ? string.Empty : "1");
        }

        public static string GetForProtocolHeadPage(this string orisCode, Category category)
        {
            return orisCode.Replace("*", GetReplacementChar(category.ParentEvent, category));
        }

        public static string GetForResultDetails(this string orisCode, CompetitionEvent competitionEvent)
        {
            CompetitionSetting competitionSetting = competitionEvent.CompetitionSetting;
            // Only youth events up to and including Season04 get a fixed code, chosen by the team
            // flag. Every other event returns the input as it is, with no asterisk replacement in
            // this method.
            if (competitionSetting.IsYouthCompetition() && competitionSetting.Season <= Season.Season04)
            {
                return competitionEvent.IsTeamCompetition ? "C77C" : "C77A";
            }

            return orisCode;
        }

        public static string GetForResultsTeamEvent(this string orisCode, Segment segment)
        {
            CompetitionSetting competitionSetting = segment.ParentCategory.ParentEvent.CompetitionSetting;
            // Non-youth events fill the asterisk with "1" for a short segment and "2" otherwise.
            // Youth events ignore the input and get a fixed code that depends only on whether the
            // season is Season09 or later.
            if (!competitionSetting.IsYouthCompetition())
            {
                return orisCode.Replace("*", segment.IsShortSegment() ? "1" : "2");
            }

            return competitionSetting.Season >= Season.Season09 ? "C73D1" : "C73D";

        }

        public static string GetForSegmentResult(this string orisCode, CompetitionEvent competitionEvent)
        {
            CompetitionSetting competitionSetting = competitionEvent.CompetitionSetting;
            if (competitionSetting.IsYouthCompetition() && competitionSetting.Season <= Season.Season04)
            {
                return competitionEvent.IsTeamCompetition ? "C73C" : "C73A";
            }

            return orisCode;
        }

        public static string GetForStartList(this string orisCode, PrintTable printTable, Segment segment)
        {
            string returnValue;
            CompetitionEvent competitionEvent = segment.ParentCategory.ParentEvent;
            CompetitionSetting competitionSetting = competitionEvent.CompetitionSetting;
            // The fixed code is used only for the start list head of youth events up to Season04.
            // The individual variant still holds an asterisk, so the replacement below runs on
            // every path.
            if (competitionSetting.IsYouthCompetition() && competitionSetting.Season <= Season.Season04 &&
                printTable == PrintTable.StartListHead)
                returnValue = competitionEvent.IsTeamCompetition ? "C51I" : "C51*2";
            else
                returnValue = orisCode;
            returnValue = returnValue.Replace("*", GetReplacementChar(competitionEvent, segment));
            return returnValue;
        }

        private static string GetReplacementChar(CompetitionEvent competitionEvent, Segment segment)
        {
            Category.Types categoryType = segment.ParentCategory.Type;
            // && binds tighter than ||, so this means: a short segment, or an ice dance team
            // event. For example, a junior non-short segment in a non-team event fails both and
            // yields "E".
            if (segment.IsShortSegment() ||
                competitionEvent.CompetitionSetting.CompetitionType == CompetitionType.ICEDANCE &&
                competitionEvent.IsTeamCompetition)
            {
                return categoryType == Category.Types.Junior ? "D" : "A";
            }

            return categoryType == Category.Types.Junior ? "E" : "B";
        }

        private static string GetReplacementChar(CompetitionEvent competitionEvent, Category category)
        {
            bool isSynchonizedSkating = competitionEvent.CompetitionSetting.CompetitionType ==
                                        CompetitionType.Synchronized;
            // Team events other than synchronized skating get "C" whatever the category type.
            // Otherwise a junior category gives "B" and any other type gives "A".
            if (competitionEvent.IsTeamCompetition && !isSynchonizedSkating)
            {
                return "C";
            }

            return category.Type == Category.Types.Junior ? "B" : "A";
        }
    }
}
