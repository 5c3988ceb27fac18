/*
 * Contract for reading and writing the client-side skating archive download path settings.
 */
namespace MelbeVex.Ui.SkatingArchive.Helper
{
    public interface ISkatingArchiveSettings
    {
        SkatingArchiveClientOutput ReadSkatingArchiveClientSettings();

        void WriteSkatingArchiveClientSettings(SkatingArchiveClientOutput skatingArchiveClientOutput);
    }
}
