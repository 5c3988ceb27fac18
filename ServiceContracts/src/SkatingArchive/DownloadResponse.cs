/*
 * Response carrying a success flag and a string-to-string dictionary of files.
 */
using System.Collections.Generic;

namespace ServiceContracts.SkatingArchive
{
    public class DownloadResponse : Response
    {
        public bool Successfull { get; set; }

        public Dictionary<string, string> Files { get; set; }
    }
}
