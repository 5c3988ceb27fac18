/*
 * Downloads a competition's zip from the archive web address into a local folder, refusing codes
 * whose file path would escape that folder. Failures of the web call surface as
 * SkatingArchiveException rather than as a false result.
 */
using System;
using System.IO;
using System.Net;
using MelbeVex.Infrastructure.Exception;

namespace MelbeVex.SkatingArchive.WebRequest
{
    public class SkatingArchiveWebRequest : ISkatingArchiveWebRequest
    {
        public bool RequestFile(string url, string location, string competitionCode)
        {
            // The query is appended to the address unchanged, so the address must already end in ?
            // or &. For example, base x? with code ABC gives x?eventCode=ABC&token=...
            string webAddress = url + "eventCode=" + competitionCode + "&token=YOUR_API_TOKEN";
            string baseFolder = location;
            location = Path.Combine(location, competitionCode + ".zip");
            if (!IsInsideFolder(baseFolder, location))
            {
                return false;
            }

            return Download(location, webAddress);
        }

        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // For location C:\d and code ..\ABC, the path resolves to C:\ABC.zip, which does not
            // start with C:\d\, so the check fails.
            string basePath = Path.TrimEndingDirectorySeparator(Path.GetFullPath(baseFolder)) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.Ordinal);
        }

        private static bool Download(string location, string webAddress)
        {
            // Deleting first means a failed download leaves no older zip for the same code in
            // place.
            if (File.Exists(location))
            {
                File.Delete(location);
            }

            try
            {
                using WebClient webClient = new WebClient();
                webClient.Proxy = System.Net.WebRequest.DefaultWebProxy;
                webClient.DownloadFile(webAddress, location);
            }
            catch (WebException exception)
            {
                using Stream? responseStream = exception.Response?.GetResponseStream();
                // Only WebException is caught. The server's response body becomes the message when
                // one exists; otherwise the requested address is reported instead.
                if (responseStream == null)
                {
                    throw new SkatingArchiveException(exception.Message + ": " + webAddress);
                }

                using StreamReader streamReader = new StreamReader(responseStream);
                string message = streamReader.ReadToEnd();
                throw new SkatingArchiveException(exception.Message + ": " + message);
            }

            return true;
        }
    }
}
