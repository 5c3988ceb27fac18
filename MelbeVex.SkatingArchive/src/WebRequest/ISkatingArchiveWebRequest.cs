/*
 * Contract for downloading a competition's zip into a local folder.
 */
namespace MelbeVex.SkatingArchive.WebRequest
{
    public interface ISkatingArchiveWebRequest
    {
        bool RequestFile(string url, string location, string competitionCode);
    }
}
