/*
 * Extension helpers for print output: one maps an event's competition type to a short code, the
 * other percent-escapes line breaks, semicolons and square brackets in a string.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Print.Extensions
{
    public static class FormatExt
    {
        public static string GetEventType(this CompetitionEvent competitionEvent)
        {
            // Any competition type not listed below falls through to "ISU".
            switch (competitionEvent.CompetitionSetting.CompetitionType)
            {
                case CompetitionType.OlympicWinterGames:
                    return "OWG";
                case CompetitionType.YouthOlympicWinterGames:
                    return "YOG";
                case CompetitionType.WinterUniversiade:
                    return "WUNI";
                default:
                    return "ISU";
            }
        }

        public static string RemoveIllegalCharacters(this string music)
        {
            // "%" is doubled first so the "%" of later inserted codes stays single; for example
            // "a;b\n" becomes "a%3Bb%0A". A null input returns null.
            return music?.Replace("%", "%%")
                .Replace("\r\n", "%0D%0A")
                .Replace("\r", "%0D")
                .Replace("\n", "%0A")
                .Replace(";", "%3B")
                .Replace("[", "%5B")
                .Replace("]", "%5D");
        }

    }
}
