/*
 * Unpacks a downloaded zip into a sibling folder named by the competition code and returns each
 * top-level file's text, keyed by file name. Failures it detects itself return null, while errors
 * raised by the file or zip calls propagate as exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace MelbeVex.SkatingArchive.Extract
{
    public class ExtractZip : IExtractZip
    {
        public Dictionary<string, string> ExtractFromZip(string zipFileName, string competitionCode)
        {
            string? zipFolder = Path.GetDirectoryName(zipFileName);
            if (zipFolder == null)
            {
                return null!;
            }

            string extractFolder = Path.Combine(zipFolder, competitionCode);
            // Rejects a code such as ..\x whose folder would resolve outside the zip's own folder.
            if (!IsInsideFolder(zipFolder, extractFolder))
            {
                return null!;
            }

            // Clears an earlier extraction first, since ExtractToDirectory without overwrite fails
            // on files that already exist.
            if (Directory.Exists(extractFolder))
            {
                Directory.Delete(extractFolder, true);
            }

            ZipFile.ExtractToDirectory(zipFileName, extractFolder);

            // Only the top level is listed, so files inside subfolders of the zip are not
            // returned.
            string[] fullFileNames = Directory.GetFiles(extractFolder);
            if (fullFileNames.Length == 0)
            {
                return null!;
            }

            Dictionary<string, string> files = fullFileNames.ToDictionary(Path.GetFileName, File.ReadAllText)!;
            return files;
        }

        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // The added separator stops a sibling such as C:\ab from matching base C:\a, and
            // C:\a\..\b resolves to C:\b and fails.
            string basePath = Path.TrimEndingDirectorySeparator(Path.GetFullPath(baseFolder)) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.Ordinal);
        }
    }
}
