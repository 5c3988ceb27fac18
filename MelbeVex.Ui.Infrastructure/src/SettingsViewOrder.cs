/*
 * Gives the settings views two-digit order keys from 01 to 13. Zero padding keeps string
 * comparison in numeric order: "09" comes before "10", whereas "9" would come after "10".
 */
namespace MelbeVex.Ui.Infrastructure
{
    public static class SettingsViewOrder
    {
        public const string PRINT = "01";
        public const string ODF = "02";
        public const string EXPERT = "03";
        public const string WELVITOR = "04";
        public const string OSIS = "05";
        public const string CLUBS = "06";
        public const string TEST_MODE = "07";
        public const string BACKEND_BACKUP = "08";
        public const string USER_INTERFACE = "09";
        public const string SKATING_ARCHIVE = "10";
        public const string WEBSITE = "11";
        public const string LED = "12";
        public const string SCOREBOARD = "13";
    }
}
