#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using System.CodeDom.Compiler;

namespace DradeZa.Calvilia.Base.Utility
{
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    static class FileInfoExtensions
    {
        public static string GetRelativePath(this FileSystemInfo originalPath, FileSystemInfo relativeToPath)
        {
            Guard.ArgumentNotNull(relativeToPath, "relativeToPath");

            Func<FileSystemInfo, string> convertPath = p =>
            {
                var path = p.FullName;
                if ((p is DirectoryInfo) && path[path.Length - 1] != Path.DirectorySeparatorChar)
                    path = path + Path.DirectorySeparatorChar;
                return path;
            };
            string myFullPath = convertPath.Invoke(originalPath);
            string relativeFullPath = convertPath.Invoke(relativeToPath);

            Uri myUri = new Uri(myFullPath);
            Uri relativeUri = new Uri(relativeFullPath);

            return Uri.UnescapeDataString(myUri.MakeRelativeUri(relativeUri).OriginalString).Replace("/", "\\");
        }

        public static string ComputeMD5(this FileSystemInfo fileInfo)
        {
            byte[] hash;
            using (var stream = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                using (var md5 = new MD5CryptoServiceProvider())
                {
                    hash = md5.ComputeHash(stream);
                }
            }

            // build representative string
            string md5String = "";
            for (int i = 0; i < hash.Length; i++)
                md5String += hash[i].ToString() + ".";

            return md5String;
        }

        public static bool WaitUnLocked(this System.IO.FileInfo file, int millisecMaxWait = 1000, int millisecSleep = 20)
        {
            Guard.ArgumentNotNegativeValue(millisecMaxWait, "millisecMaxWait");
            Guard.ArgumentNotZeroOrNegativeValue(millisecSleep, "millisecSleep");

            if (!file.IsLocked()) return true;

            var stopWatch = new Handler.AccurateTimerHandler();
            stopWatch.Start();

            while (stopWatch.ElapsedMilliseconds < millisecMaxWait)
            {
                System.Threading.Thread.Sleep(millisecSleep);
                if (!file.IsLocked()) return true;
            }

            return false;
        }

        public static bool IsLocked(this System.IO.FileInfo file)
        {
            //see also http://stackoverflow.com/questions/876473/is-there-a-way-to-check-if-a-file-is-in-use

            FileStream stream = null;
            var locked = false;
            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                locked = true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
            return locked;
        }

        #region Synchron

        public static bool RegexMatchFileContent(this System.IO.FileSystemInfo fileInfo, string searchPattern)
        {
            Guard.ArgumentNotNullOrEmpty(searchPattern, nameof(searchPattern));
            bool match = false;
            using (var reader = new StreamReader(fileInfo.FullName))
            {
                match = reader.RegexMatch(searchPattern);
            }
            return match;
        }

        public static bool RegexMatchFileContent(this System.IO.FileSystemInfo fileInfo, List<string> searchPatterns)
        {
            Guard.ArgumentNotNullOrEmpty(searchPatterns, nameof(searchPatterns));
            bool match = false;
            using (var reader = new StreamReader(fileInfo.FullName))
            {
                match = reader.RegexMatch(searchPatterns);
            }
            return match;
        }


        public static void RegexReplaceFileContent(this System.IO.FileSystemInfo fileInfo, string searchPattern, string replaceText)
        {
            Guard.ArgumentNotNullOrEmpty(searchPattern, nameof(searchPattern));
            string replacedText = null;
            using (var reader = new StreamReader(fileInfo.FullName))
            {
                replacedText = reader.RegexReplace(searchPattern, replaceText);
            }
            if (replacedText != null)
            {
                using (var writer = new StreamWriter(fileInfo.FullName, false))
                {
                    writer.Write(replacedText);
                }
            }
        }

        public static void RegexReplaceFileContent(this System.IO.FileSystemInfo fileInfo, System.Text.Encoding sourceEncoding, System.Text.Encoding writeEncoding, SortedDictionary<string, string> searchPatternReplaceText)
        {
            Guard.ArgumentNotNull(sourceEncoding, nameof(sourceEncoding));
            Guard.ArgumentNotNull(writeEncoding, nameof(writeEncoding));
            Guard.ArgumentNotNullOrEmpty(searchPatternReplaceText, nameof(searchPatternReplaceText));

            string replacedText = null;
            using (var reader = new StreamReader(fileInfo.FullName, sourceEncoding))
            {
                replacedText = reader.RegexReplace(searchPatternReplaceText);
            }
            if (replacedText != null)
            {
                using (var writer = new StreamWriter(fileInfo.FullName, false, writeEncoding))
                {
                    writer.Write(replacedText);
                }
            }
        }

        public static void RegexReplaceFileContent(this System.IO.FileSystemInfo fileInfo, SortedDictionary<string, string> searchPatternReplaceText)
        {
            Guard.ArgumentNotNullOrEmpty(searchPatternReplaceText, nameof(searchPatternReplaceText));
            string replacedText = null;
            using (var reader = new StreamReader(fileInfo.FullName))
            {
                replacedText = reader.RegexReplace(searchPatternReplaceText);
            }
            if (replacedText != null)
            {
                using (var writer = new StreamWriter(fileInfo.FullName, false))
                {
                    writer.Write(replacedText);
                }
            }
        }

        public static string GZip(this System.IO.FileInfo file)
        {
            string gzFilename = file.FullName + ".gz";
            using (var inFile = file.OpenRead())
            {
                if (!((File.GetAttributes(file.FullName) & FileAttributes.Hidden) == FileAttributes.Hidden) & file.Extension != ".gz")
                {
                    using (var outFile = System.IO.File.Create(gzFilename))
                    {
                        using (var compress = new GZipStream(outFile, CompressionMode.Compress, true))
                        {
                            const int BUFFER_CHUNK = 4096;
                            byte[] buffer = new byte[BUFFER_CHUNK];
                            int bytesRead;
                            while ((bytesRead = inFile.Read(buffer, 0, buffer.Length)) != 0)
                            {
                                compress.Write(buffer, 0, bytesRead);
                            }
                        }
                    }
                }
            }
            return gzFilename;
        }

        /// <summary>
        /// Decompresses the given file.
        /// </summary>
        /// <param name="file">The file to be decompressed.</param>
        /// <remarks>
        /// Only a file with a .gz extension can be decompressed.
        /// The decompressed file will be located in the same folder as the compressed one with the file name, without the .gz extension.
        /// </remarks>
        public static void GUnZip(this System.IO.FileInfo file)
        {
            string currentFileName = file.FullName;
            using (var inFile = file.OpenRead())
            using (var outFile = File.Create(currentFileName.Remove(currentFileName.Length - file.Extension.Length)))
            {
                using (var decompress = new GZipStream(inFile, CompressionMode.Decompress))
                {
                    const int BUFFER_CHUNK = 4096;
                    byte[] buffer = new byte[BUFFER_CHUNK];
                    int bytesRead;
                    while ((bytesRead = decompress.Read(buffer, 0, buffer.Length)) != 0)
                    {
                        outFile.Write(buffer, 0, bytesRead);
                    }
                }
            }
        }
        #endregion

        #region Asynchron
        public static async Task<bool> RegexMatchFileContentAsync(this System.IO.FileSystemInfo fileInfo, string searchPattern)
        {
            Guard.ArgumentNotNullOrEmpty(searchPattern, nameof(searchPattern));
            bool match = false;
            using (var reader = new StreamReader(fileInfo.FullName))
            {
                match = await reader.RegexMatchAsync(searchPattern).ConfigureAwait(false);
            }
            return match;
        }

        public static async Task<bool> RegexMatchFileContentAsync(this System.IO.FileSystemInfo fileInfo, List<string> searchPatterns)
        {
            Guard.ArgumentNotNullOrEmpty(searchPatterns, nameof(searchPatterns));
            bool match = false;
            using (var reader = new StreamReader(fileInfo.FullName))
            {
                match = await reader.RegexMatchAsync(searchPatterns).ConfigureAwait(false);
            }
            return match;
        }

        public static async Task RegexReplaceFileContentAsync(this System.IO.FileSystemInfo fileInfo, string searchPattern, string replaceText)
        {
            Guard.ArgumentNotNullOrEmpty(searchPattern, nameof(searchPattern));
            string replacedText = null;
            using (var reader = new StreamReader(fileInfo.FullName))
            {
                replacedText = await reader.RegexReplaceAsync(searchPattern, replaceText).ConfigureAwait(false);
            }
            if (replacedText != null)
            {
                using (var writer = new StreamWriter(fileInfo.FullName, false))
                {
                    await writer.WriteAsync(replacedText).ConfigureAwait(false);
                }
            }
        }

        public static async Task RegexReplaceFileContentAsync(this System.IO.FileSystemInfo fileInfo, System.Text.Encoding sourceEncoding, System.Text.Encoding writeEncoding, SortedDictionary<string, string> searchPatternReplaceText)
        {
            Guard.ArgumentNotNull(sourceEncoding, nameof(sourceEncoding));
            Guard.ArgumentNotNull(writeEncoding, nameof(writeEncoding));
            Guard.ArgumentNotNullOrEmpty(searchPatternReplaceText, nameof(searchPatternReplaceText));

            string replacedText = null;
            using (var reader = new StreamReader(fileInfo.FullName, sourceEncoding))
            {
                replacedText = await reader.RegexReplaceAsync(searchPatternReplaceText).ConfigureAwait(false);
            }
            if (replacedText != null)
            {
                using (var writer = new StreamWriter(fileInfo.FullName, false, writeEncoding))
                {
                    await writer.WriteAsync(replacedText).ConfigureAwait(false);
                }
            }
        }

        public static async Task RegexReplaceFileContentAsync(this System.IO.FileSystemInfo fileInfo, SortedDictionary<string, string> searchPatternReplaceText)
        {
            Guard.ArgumentNotNullOrEmpty(searchPatternReplaceText, nameof(searchPatternReplaceText));
            string replacedText = null;
            using (var reader = new StreamReader(fileInfo.FullName))
            {
                replacedText = await reader.RegexReplaceAsync(searchPatternReplaceText).ConfigureAwait(false);
            }
            if (replacedText != null)
            {
                using (var writer = new StreamWriter(fileInfo.FullName, false))
                {
                    await writer.WriteAsync(replacedText).ConfigureAwait(false);
                }
            }
        }

        public static async Task<string> GZipAsync(this System.IO.FileInfo file)
        {
            string gzFilename = file.FullName + ".gz";
            using (var inFile = file.OpenRead())
            {
                if (!((File.GetAttributes(file.FullName) & FileAttributes.Hidden) == FileAttributes.Hidden) & file.Extension != ".gz")
                {
                    using (var outFile = System.IO.File.Create(gzFilename))
                    {
                        using (var compress = new GZipStream(outFile, CompressionMode.Compress))
                        {
                            const int BUFFER_CHUNK = 4096;
                            byte[] buffer = new byte[BUFFER_CHUNK];
                            int bytesRead;
                            while ((bytesRead = await inFile.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) != 0)
                            {
                                await compress.WriteAsync(buffer, 0, bytesRead).ConfigureAwait(false);
                            }
                        }
                    }
                }
            }
            return gzFilename;
        }

        /// <summary>
        /// Decompresses the given file.
        /// </summary>
        /// <param name="file">The file to be decompressed.</param>
        /// <remarks>
        /// Only a file with a .gz extension can be decompressed.
        /// The decompressed file will be located in the same folder as the compressed one with the file name, without the .gz extension.
        /// </remarks>
        public static async Task GUnZipAsync(this System.IO.FileInfo file)
        {
            using (var inFile = file.OpenRead())
            {
                string currentFileName = file.FullName;
                string destFileName = currentFileName.Remove(currentFileName.Length - file.Extension.Length);
                using (var outFile = File.Create(destFileName))
                {
                    using (var decompress = new GZipStream(inFile, CompressionMode.Decompress))
                    {
                        const int BUFFER_CHUNK = 4096;
                        byte[] buffer = new byte[BUFFER_CHUNK];
                        int bytesRead;
                        while ((bytesRead = await decompress.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) != 0)
                        {
                            await outFile.WriteAsync(buffer, 0, bytesRead).ConfigureAwait(false);
                        }
                    }
                }
            }
        }

        public static Task DeleteAsync(this FileInfo fi)
        {
            return Task.Run(() =>
            {
                fi.Delete();
            });
        }
        public static Task CopyToAsync(this FileInfo fi, String destFilename, bool overwrite)
        {
            return Task.Run(() =>
            {
                return fi.CopyTo(destFilename, overwrite);
            });
        }
        public static Task EncryptAsync(this FileInfo fi)
        {
            return Task.Run(() =>
            {
                fi.Encrypt();
            });
        }
        public static Task DecryptAsync(this FileInfo fi)
        {
            return Task.Run(() =>
            {
                fi.Decrypt();
            });
        }
        public static Task MoveToAsync(this FileInfo fi, String destFilename)
        {
            return Task.Run(() =>
            {
                fi.MoveTo(destFilename);
            });
        }
        public static Task ReplaceAsync(this FileInfo fi, String destFilename, String destBackupFilename, Boolean ignoreMetaDataErrors)
        {
            return Task.Run(() =>
            {
                return fi.Replace(destFilename, destBackupFilename, ignoreMetaDataErrors);
            });
        }

        #endregion

    }
}
