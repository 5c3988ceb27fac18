/*
 * Fetches an initial download and reads or saves the archive address; both address calls return
 * the same response type.
 */
namespace ServiceContracts.SkatingArchive
{
    public interface ISkatingArchive
    {
        DownloadResponse GetInitialDownload(GetInitialDownloadRequest request);
        SkatingArchiveAddressResponse GetSkatingArchiveAddress(Request request);
        SkatingArchiveAddressResponse SaveSkatingArchiveAddress(SaveSkatingArchiveAddressRequest request);
    }
}
