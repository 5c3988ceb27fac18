/*
 * Carries the client's skating archive download folder between settings storage and view models.
 */
namespace MelbeVex.Ui.SkatingArchive.Helper
{
    public class SkatingArchiveClientOutput
    {
        public string SkatingArchiveClientDownloadPath { get; set; }
    }
}
