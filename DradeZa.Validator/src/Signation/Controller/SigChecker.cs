/*
 * Checks signed file lists against the files on disk. CheckFormatFiles finds every Sign.cp file
 * and parses each one into entries through ReadSignFile. It then runs CheckFile on each entry and
 * raises ProgressChanged after each entry. ReadSignFile and CheckFile report every finding through
 * the static ErrorHandler. They also mark the findings on the entry itself (Error, IsVersionWrong,
 * IsMD5Wrong, Message), so callers get both the report stream and the annotated list. All file
 * reads go through the injected IFilesOperation, except the Sign.cp search, which uses Directory
 * directly.
 */
using DradeZa.Validator.Model;
using DradeZa.Validator.Signation.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace DradeZa.Validator.Signation.Controller
{
    /// <summary>
    /// Counterpart of SigCore: reads every Sign.cp below a main folder and checks the listed
    /// files against it (present, same "Version=" value, and with validatechecksum the same MD5).
    /// Each finding goes to the ErrorHandler; a wrong file is an error (Level 1).
    /// </summary>
    public class SigChecker
    {
        #region FIELDS
        /// <summary>
        /// Set once in a constructor and used for every directory check, existence check and file
        /// read.
        /// </summary>
        private readonly IFilesOperation _filesOperation;
        #endregion

        #region EVENTHANDLER
        public SigChecker()
        {
            _filesOperation = new FilesOperation();
        }

        /// <summary>
        /// Lets a caller supply its own IFilesOperation in place of the default FilesOperation.
        /// </summary>
        public SigChecker(IFilesOperation filesOperation)
        {
            _filesOperation = filesOperation;
        }

        /// <summary>
        /// Raised after each checked file with the number checked so far and the total.
        /// </summary>
        public event Action<int, int> ProgressChanged;
        /// <summary>
        /// Invoked on the calling thread, so a UI subscriber must marshal its work if the check
        /// runs on a background thread.
        /// </summary>
        private void OnProgressChanged(int done, int total)
        {
            ProgressChanged?.Invoke(done, total);
        }
        #endregion

        #region METHODS
        /// <summary>
        /// Returns one checked entry per file line of every Sign.cp found in the folder or its
        /// subfolders. An empty listtoolversion skips the listtool comparison.
        /// </summary>
        public List<IFormatFile> CheckFormatFiles(string mainfolder, string listtoolversion, bool validatechecksum)
        {
            var results = new List<IFormatFile>();
            // A missing folder yields an empty list plus one level 1 report; nothing is read.
            if (!_filesOperation.ValidateDirectory(mainfolder))
            {
                Report(1, "CheckFormatFiles", string.Format("The folder {0} does not exist", mainfolder));
                return results;
            }

            // The "*.cp" pattern can match other .cp files, so the names are filtered to Sign.cp
            // exactly, ignoring letter case, in this folder and every subfolder.
            var signfiles = Directory.GetFiles(mainfolder, "*.cp", SearchOption.AllDirectories)
                .Where(x => Path.GetFileName(x).Equals("Sign.cp", StringComparison.OrdinalIgnoreCase)).ToList();
            if (signfiles.Count == 0)
            {
                Report(1, "CheckFormatFiles", string.Format("No Sign.cp found in {0}", mainfolder));
                return results;
            }

            // All Sign.cp files are read before any check starts, so the progress total is known
            // up front. Example: two Sign.cp files with 3 and 2 file lines raise (1,5) through
            // (5,5).
            var entries = new List<IFormatFile>();
            foreach (var signfile in signfiles)
            {
                entries.AddRange(ReadSignFile(signfile, listtoolversion));
            }

            foreach (var entry in entries)
            {
                CheckFile(entry, validatechecksum);
                results.Add(entry);
                // Entries are added in file order and then line order. An entry whose check failed
                // is still returned, carrying its flags and message.
                OnProgressChanged(results.Count, entries.Count);
            }

            return results;
        }

        /// <summary>
        /// Reads the [Listtool] version and the [Files] lines (ID;Path;Version;LastChange;MD5Hash;Error).
        /// Paths are stored relative to the Sign.cp folder, as SigCore shortens them.
        /// </summary>
        private IEnumerable<IFormatFile> ReadSignFile(string signfile, string listtoolversion)
        {
            var files = new List<IFormatFile>();
            var folder = Path.GetDirectoryName(signfile);
            // A null result from the reader is treated as an empty file, which produces no
            // entries.
            var lines = _filesOperation.GetAllLinesFromFile(signfile) ?? new List<string>();
            var section = string.Empty;
            var signedlisttool = string.Empty;
            foreach (var line in lines)
            {
                // Only lines whose first character is "[" start a section. The header is trimmed,
                // so "[Files] " still selects the Files section.
                if (line.StartsWith("["))
                {
                    section = line.Trim();
                    continue;
                }

                // Only the first non-empty line after [Listtool] counts. Blank lines leave the
                // value empty, so the next line is taken instead.
                if (section.Equals("[Listtool]") && string.IsNullOrEmpty(signedlisttool))
                {
                    signedlisttool = line.Trim();
                }

                if (!section.Equals("[Files]"))
                {
                    continue;
                }

                var fields = line.Split(';');
                int id;
                // A line with fewer than five fields, or with a non-integer ID, is reported at
                // level 2 and skipped. Blank lines inside [Files] fall under this rule too. A
                // sixth field, if present, is not read.
                if (fields.Length < 5 || !int.TryParse(fields[0], out id))
                {
                    Report(2, "ReadSignFile", string.Format("File:{0} Line not readable:{1}", signfile, line));
                    continue;
                }

                // Backslashes become the platform separator and leading separators are dropped, so
                // "\Sub\a.txt" becomes "Sub\a.txt" (or "Sub/a.txt" on Unix) under the folder of
                // this Sign.cp.
                var relativepath = fields[1].Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar);
                files.Add(new SignationFormatFile
                {
                    FileID = id,
                    Filepath = Path.Combine(folder, relativepath),
                    Fileversion = fields[2],
                    LastChange = fields[3],
                    MD5Hash = fields[4]
                });
            }

            // Checked once per Sign.cp, after all of its lines are read. A Sign.cp without a
            // [Listtool] line mismatches any given version. The mismatch is only reported; its
            // entries are still returned.
            if (!string.IsNullOrEmpty(listtoolversion) && !signedlisttool.Equals(listtoolversion.Trim()))
            {
                Report(1, "ReadSignFile", string.Format("File:{0} Listtool version {1} is not {2}", signfile, signedlisttool, listtoolversion.Trim()));
            }

            return files;
        }

        private void CheckFile(IFormatFile file, bool validatechecksum)
        {
            // A missing file gets only its Error text. Version and checksum are not checked, and
            // Message stays as it was.
            if (!_filesOperation.IsExistsFile(file.Filepath))
            {
                file.Error = "File is missing";
                Report(1, "CheckFile", string.Format("ID:{0} File:{1} is missing", file.FileID, file.Filepath));
                return;
            }

            var version = ReadVersion(file.Filepath);
            // A null signed version compares as empty, so a file with no "Version=" line matches a
            // signed version that is empty or null.
            if (!version.Equals(file.Fileversion ?? string.Empty))
            {
                file.IsVersionWrong = true;
                Report(1, "CheckFile", string.Format("ID:{0} File:{1} Version {2} is not the signed {3}", file.FileID, file.Filepath, version, file.Fileversion));
            }

            if (validatechecksum)
            {
                using (var md5 = MD5.Create())
                {
                    // BitConverter.ToString writes uppercase hex pairs joined by hyphens. The
                    // comparison is ordinal and case-sensitive, so the stored MD5Hash must use
                    // exactly that form.
                    var hash = BitConverter.ToString(md5.ComputeHash(_filesOperation.GetAllBytesFromFile(file.Filepath)));
                    if (!hash.Equals(file.MD5Hash))
                    {
                        file.IsMD5Wrong = true;
                        Report(1, "CheckFile", string.Format("ID:{0} File:{1} Checksum differs from the signed one", file.FileID, file.Filepath));
                    }
                }
            }

            // Only reached for existing files. Either flag set gives "Wrong".
            file.Message = file.IsVersionWrong || file.IsMD5Wrong ? "Wrong" : "OK";
        }

        /// <summary>
        /// Same rule as SigCore: the text after the last "Version=" on the first matching line.
        /// </summary>
        private string ReadVersion(string filepath)
        {
            // Reads the whole file as lines, so this runs once per checked entry, even for large
            // files.
            var lines = _filesOperation.GetAllLinesFromFile(filepath) ?? new List<string>();
            foreach (var line in lines)
            {
                if (Regex.IsMatch(line, "Version=", RegexOptions.IgnoreCase))
                {
                    // Example: "Name Version=2.1 Version=3 " yields "3 ". Trailing spaces are
                    // kept, and they make the comparison with the signed value fail.
                    return line.Substring(line.LastIndexOf("Version=", StringComparison.InvariantCultureIgnoreCase) + "Version=".Length);
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Every report carries the same ID "SigChecker_1". Only Level tells errors (1) apart from
        /// unreadable lines (2).
        /// </summary>
        private static void Report(int level, string method, string message)
        {
            ErrorHandler.OnErrorReceive(new SigError
            {
                ID = "SigChecker_1",
                Level = level,
                Message = message,
                Method = method
            });
        }
        #endregion
    }
}
