using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using JetBrains.Annotations;

namespace DradeZa.Calvilia.Base.Utility
{
    /// <summary>
    /// Class that extends System.IO.FileInfo and System.IO.DirectoryInfo classes (inherits from System.IO.FileSystemInfo class).
    /// </summary>
    [ExcludeFromCodeCoverage]
    [GeneratedCode("Utility", "1.0")]
    internal static class FileInfoExtensions
    {
        /// <summary>Returns the path of this file or directory relative to the passed directory.</summary>
        public static string GetRelativePath(this FileSystemInfo originalPath, FileSystemInfo relativeToPath) =>
            originalPath.FullName.Substring(relativeToPath.FullName.Length + 1);

        /// <summary>Returns the MD5 hash of the contents of the file.</summary>
        public static string ComputeMD5(this FileSystemInfo fileInfo)
        {
            using (var fileStream = ((FileInfo)fileInfo).OpenRead())
                return BitConverter.ToString(MD5.Create().ComputeHash(fileStream));
        }



        /// <summary>
        /// Wait (max) for the file to be lock-free.
        /// Returns whether the file is unlocked after waiting.
        /// </summary>
        public static bool WaitUnLocked(this FileInfo file, int millisecMaxWait = 1000, int millisecSleep = 20)
        {
            int cnt = (millisecMaxWait/millisecSleep);
            for (; cnt-->0 && IsLocked(file);  )
                Thread.Sleep(millisecSleep);

            return !IsLocked(file);
        }


        
        public static bool IsLocked(this FileInfo file)
        {
            // File.Exists(file.FullName) = false when the file is locked (if using OpenRead())
            // so using File.Exists(file.FullName) is NOT an option
            try
            {
                // OpenWrite() failed with Access Denied on a hidden file;
                // using OpenRead() instead.
                // See https://msdn.microsoft.com/en-us/library/system.io.file.openread(v=vs.110).aspx
                // A FileStream opened with OpenRead is read-only.
                using (file.OpenRead()) { }

                return false;
            }
            catch
            {
                return true;
            }
        }





        public static bool RegexMatchFileContent(this FileSystemInfo fileInfo, string searchPattern)
        {
            using (StreamReader reader = new StreamReader(fileInfo.FullName))
                return reader.RegexMatch(searchPattern);
        }


        public static async Task<bool> RegexMatchFileContentAsync(this FileSystemInfo fileInfo, string searchPattern)
        {
            using (StreamReader reader = new StreamReader(fileInfo.FullName))
                return await reader.RegexMatchAsync(searchPattern).ConfigureAwait(false);
        }



        public static bool RegexMatchFileContent(this FileSystemInfo fileInfo, List<string> searchPatterns)
        {
            using (StreamReader reader = new StreamReader(fileInfo.FullName))
                return reader.RegexMatch(searchPatterns);
        }


        public static async Task<bool> RegexMatchFileContentAsync(this FileSystemInfo fileInfo, List<string> searchPatterns)
        {
            using (StreamReader reader = new StreamReader(fileInfo.FullName))
                return await reader.RegexMatchAsync(searchPatterns).ConfigureAwait(false);
        }



        [UsedImplicitly]
        public static void RegexReplaceFileContent(this FileSystemInfo fileInfo, string searchPattern, string replaceText)
        {
            string contents;
            using (StreamReader reader = new StreamReader(fileInfo.FullName))
                contents = reader.RegexReplace(searchPattern, replaceText);
            using (StreamWriter writer = new StreamWriter(fileInfo.FullName))
                writer.Write(contents);
        }


        [UsedImplicitly]
        public static async Task RegexReplaceFileContentAsync(this FileSystemInfo fileInfo, string searchPattern, string replaceText)
        {
            string contents;
            using (StreamReader reader = new StreamReader(fileInfo.FullName))
                contents = await reader.RegexReplaceAsync(searchPattern, replaceText).ConfigureAwait(false);
            using (StreamWriter writer = new StreamWriter(fileInfo.FullName))
                await writer.WriteAsync(contents).ConfigureAwait(false);
        }



        public static void RegexReplaceFileContent(this FileSystemInfo fileInfo, Encoding sourceEncoding, Encoding writeEncoding, SortedDictionary<string, string> searchPatternReplaceText)
        {
            // see https://stackoverflow.com/questions/11010533/detecting-encoding-and-converting-from-it/47989422#47989422
            // Or use ExCSS - see https://stackoverflow.com/a/47989422/9214272
            // Or ude:https://www.codeproject.com/Tips/896030/Detect-File-Encoding-in-Csharp
            string contents;
            using (StreamReader reader = new StreamReader(fileInfo.FullName, sourceEncoding))
                contents = reader.RegexReplace(searchPatternReplaceText);
            using (StreamWriter writer = new StreamWriter(fileInfo.FullName, false, writeEncoding))
                writer.Write(contents);
        }


        public static async Task RegexReplaceFileContentAsync(this FileSystemInfo fileInfo, Encoding sourceEncoding, Encoding writeEncoding, SortedDictionary<string, string> searchPatternReplaceText)
        {
            // see https://stackoverflow.com/questions/11010533/detecting-encoding-and-converting-from-it/47989422#47989422
            // Or use ExCSS - see https://stackoverflow.com/a/47989422/9214272
            // Or ude:https://www.codeproject.com/Tips/896030/Detect-File-Encoding-in-Csharp
            string contents;
            using (StreamReader reader = new StreamReader(fileInfo.FullName, sourceEncoding))
                contents = await reader.RegexReplaceAsync(searchPatternReplaceText).ConfigureAwait(false);
            using (StreamWriter writer = new StreamWriter(fileInfo.FullName, false, writeEncoding))
                await writer.WriteAsync(contents).ConfigureAwait(false);
        }


        public static void RegexReplaceFileContent(this FileSystemInfo fileInfo, SortedDictionary<string, string> searchPatternReplaceText)
        {
            string contents;
            using (StreamReader reader = new StreamReader(fileInfo.FullName))
                contents = reader.RegexReplace(searchPatternReplaceText);
            using (StreamWriter writer = new StreamWriter(fileInfo.FullName))
                writer.Write(contents);
        }


        public static async Task RegexReplaceFileContentAsync(this FileSystemInfo fileInfo, SortedDictionary<string, string> searchPatternReplaceText)
        {
            string contents;
            using (StreamReader reader = new StreamReader(fileInfo.FullName))
                contents = await reader.RegexReplaceAsync(searchPatternReplaceText).ConfigureAwait(false);
            using (StreamWriter writer = new StreamWriter(fileInfo.FullName))
                await writer.WriteAsync(contents).ConfigureAwait(false);
        }





        public static string GZip(this FileInfo file)
        {
            string compressedFilename = string.Format("{0}.gz", file.FullName);
            using (FileStream inputFileStream = file.OpenRead())
            using (FileStream outputFileStream = File.Open(compressedFilename, FileMode.Create))
            using (GZipStream gzipStream = new GZipStream(outputFileStream, CompressionMode.Compress))
            {
                byte[] buffer = new byte[2048];
                int read;
                while ((read = inputFileStream.Read(buffer, 0, buffer.Length)) != 0)
                    gzipStream.Write(buffer, 0, read);
                gzipStream.Close();
            }

            return compressedFilename;
        }


        public static async Task<string> GZipAsync(this FileInfo file)
        {
            string compressedFilename = string.Format("{0}.gz", file.FullName);
            using (FileStream inputFileStream = file.OpenRead())
            using (FileStream outputFileStream = File.Open(compressedFilename, FileMode.Create))
            using (GZipStream gzipStream = new GZipStream(outputFileStream, CompressionMode.Compress))
            {
                byte[] buffer = new byte[2048];
                int read;
                while ((read = await inputFileStream.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) > 0)
                    await gzipStream.WriteAsync(buffer, 0, read).ConfigureAwait(false);
                await gzipStream.FlushAsync().ConfigureAwait(false);
            }

            return compressedFilename;
        }


        public static void GUnZip(this FileInfo file)
        {
            using (FileStream inputFileStream = file.OpenRead())
            using (FileStream outputFileStream = File.Create(file.FullName.Substring(0, file.FullName.Length-3)))   // producing the original filename by remove ".gz"
            using (GZipStream gZipStream = new GZipStream(inputFileStream, CompressionMode.Decompress))
            {
                byte[] buffer = new byte[2048];
                int read;
                while ((read = gZipStream.Read(buffer, 0, buffer.Length)) != 0)
                    outputFileStream.Write(buffer, 0, read);
                gZipStream.Close();
            }
        }


        public static async Task GUnZipAsync(this FileInfo file)
        {
            using (FileStream inputFileStream = file.OpenRead())
            using (FileStream outputFileStream = File.Create(file.FullName.Substring(0, file.FullName.Length-3)))   // producing the original filename by remove ".gz"
            using (GZipStream gZipStream = new GZipStream(inputFileStream, CompressionMode.Decompress))
            {
                byte[] buffer = new byte[2048];
                int read;
                while ((read = await gZipStream.ReadAsync(buffer, 0, buffer.Length).ConfigureAwait(false)) != 0)
                    await outputFileStream.WriteAsync(buffer, 0, read).ConfigureAwait(false);
                await gZipStream.FlushAsync().ConfigureAwait(false);
            }
        }





        public static Task DeleteAsync(this FileInfo fi) =>
            Task.Factory.StartNew(
                () => fi.Delete());


        public static Task CopyToAsync(this FileInfo fi, string destFilename, bool overwrite) =>
            Task.Factory.StartNew(
                () => fi.CopyTo(destFilename, overwrite));


        public static Task EncryptAsync(this FileInfo fi) =>
            Task.Factory.StartNew(fi.Encrypt);


        public static Task DecryptAsync(this FileInfo fi) =>
            Task.Factory.StartNew(fi.Decrypt);


        public static Task MoveToAsync(this FileInfo fi, string destFilename) =>
            Task.Factory.StartNew(() => fi.MoveTo(destFilename));


        public static Task ReplaceAsync(this FileInfo fi, string destFilename, string destBackupFilename, bool ignoreMetaDataErrors) =>
            Task.Factory.StartNew(
                () => fi.Replace(destFilename, destBackupFilename, ignoreMetaDataErrors));
    }
}
