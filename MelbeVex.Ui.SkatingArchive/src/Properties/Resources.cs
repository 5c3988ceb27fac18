/*
 * Fixed English notification texts that stay the same in every culture because they are not read
 * from resources.
 */
namespace MelbeVex.Ui.SkatingArchive.Properties
{
    /// <summary>
    /// Texts of the skating archive download notifications.
    /// </summary>
    public static class Resources
    {
        public static string CompetitionCodeMissing => "No ODF competition code is set for the current competition.";

        public static string DownloadSuccessful => "The skating archive download was successful.";

        public static string DownloadNotSuccessful => "The skating archive download was not successful.";
    }
}
