/*
 * Writes Sign.cp into a sport's folder: fixed header sections, then one semicolon-separated row
 * per collected file with its ID, folder-relative path, version, last-change text, MD5 hash and
 * last error. For each file the three readers run first on the full path; each rereads the file
 * and records failures in the file's Error property and as level-2 errors. Only afterwards is the
 * path shortened. The result of the write is reported through ErrorHandler and returned.
 */
using DradeZa.Validator.Model;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace DradeZa.Validator.Signation
{
    public class SigCore
    {
        #region FIELDS
        private readonly IFilesOperation _filesOperation;

        #endregion

        #region PROPERTIES

        #endregion

        #region EVENTHANDLER
        public SigCore()
        {
            _filesOperation = new FilesOperation();
        }

        public SigCore(IFilesOperation filesOperation)
        {
            _filesOperation = filesOperation;
        }

        #endregion

        #region METHODS
        public bool DoSignFiles(IEnumerable<IFormatFile> elements, ISport sport)
        {
            var pathsigncp = Path.Combine(sport.FileFolderPath, "Sign.cp");

            // The Files line lists the columns in the same order the rows below are built, and the
            // sport's ListtoolVersion sits alone under [Listtool].
            var lines = new List<string>
            {
                "[Definition]",
                "Listtool=Version",
                "Files=ID;Path;Version;LastChange;MD5Hash;Error",
                "[Listtool]",
                sport.ListtoolVersion, "[Files]"
            };

            foreach (var workfile in elements)
            {
                // These must run before the path is shortened below, since they open the file
                // through its full path.
                ReadVersionFromFile(workfile);
                ReadDateFromFile(workfile);
                CreateMD5HashFromFile(workfile);

                //shorten some paths
                if (!string.IsNullOrEmpty(workfile.Filepath))
                {
                    // Replace removes every occurrence of the folder text, so "C:\s\a.fmt" with
                    // folder "C:\s" becomes "\a.fmt". The workfile objects themselves keep the
                    // shortened path.
                    workfile.Filepath = workfile.Filepath.Replace(sport.FileFolderPath, "");
                }

                StringBuilder sb = new StringBuilder();
                sb.Append(workfile.FileID);
                sb.Append(";");
                sb.Append(workfile.Filepath);
                sb.Append(";");
                sb.Append(workfile.Fileversion);
                sb.Append(";");
                sb.Append(workfile.LastChange);
                sb.Append(";");
                sb.Append(workfile.MD5Hash);
                sb.Append(";");
                // Error holds only the message of the last step that failed, since each reader
                // overwrites it.
                sb.Append(workfile.Error);

                lines.Add(sb.ToString());
            }

            //create file  in sport folder
            if (_filesOperation.WriteAllLineToFile(pathsigncp, lines))
            {
                SigError writesignfilesucceeded = new SigError
                {
                    ID = "SigCore_1",
                    Level = 3,
                    Message = "Writing of sign.cp",
                    Method = "DoSignFiles"
                };
                ErrorHandler.OnErrorReceive(writesignfilesucceeded);
                return true;
            }
            else
            {
                SigError writesignfilefailed = new SigError
                {
                    ID = "SigCore_1",
                    Level = 2,
                    Message = "Writing of sign.cp failed",
                    Method = "DoSignFiles"
                };
                ErrorHandler.OnErrorReceive(writesignfilefailed);
                return false;
            }
        }

        private void ReadVersionFromFile(IFormatFile workFile)
        {

            try
            {
                // A null result from a failed read makes the foreach throw, so the catch records
                // the error.
                var contentlines = _filesOperation.GetAllLinesFromFile(workFile.Filepath);
                foreach (var line in contentlines)
                {
                    // The match ignores case and can occur anywhere in the line, so
                    // "FileVersion=1.2" also matches. Only the first matching line counts.
                    if (Regex.IsMatch(line, "Version=", RegexOptions.IgnoreCase))
                    {
                        var le = ("Version=").Length;
                        // The text after the last occurrence is taken, so "x Version=1 Version=2"
                        // yields "2". If no line matches, Fileversion keeps its previous value.
                        var ind = line.LastIndexOf("Version=", StringComparison.InvariantCultureIgnoreCase) + le;
                        workFile.Fileversion = line.Substring(ind);
                        return;
                    }
                }


            }
            catch (Exception ex)
            {
                SigError readversionsigerror = new SigError
                {
                    ID = "SigCore_1",
                    Level = 2,
                    Message = string.Format("ID:{0}|Error:{1}", workFile.FileID, ex.Message),
                    Method = "ReadVersionFromFile"
                };
                ErrorHandler.OnErrorReceive(readversionsigerror);
                workFile.Error = ex.Message;
            }

        }

        private void ReadDateFromFile(IFormatFile workFile)
        {
            try
            {
                var contentlines = _filesOperation.GetAllLinesFromFile(workFile.Filepath);
                foreach (var line in contentlines)
                {
                    if (Regex.IsMatch(line, "LastChange=", RegexOptions.IgnoreCase))
                    {
                        var le = ("LastChange=").Length;
                        var ind = line.LastIndexOf("LastChange=", StringComparison.InvariantCultureIgnoreCase) + le;
                        // Same rule as for the version: the text after the last "LastChange=" on
                        // the first matching line, left unchanged if no line matches.
                        workFile.LastChange = line.Substring(ind);
                        return;
                    }
                }


            }
            catch (Exception ex)
            {
                SigError readdatesigerror = new SigError
                {
                    ID = "SigCore_1",
                    Level = 2,
                    Message = string.Format("ID:{0}|Error:{1}", workFile.FileID, ex.Message),
                    Method = "ReadDateFromFile"
                };
                ErrorHandler.OnErrorReceive(readdatesigerror);
                workFile.Error = ex.Message;
            }
        }

        private void CreateMD5HashFromFile(IFormatFile workFile)
        {
            try
            {
                var md5hashprovider = new MD5CryptoServiceProvider();
                // An unreadable file throws here, since GetAllBytesFromFile does not catch.
                byte[] encryptedBytes = md5hashprovider.ComputeHash(_filesOperation.GetAllBytesFromFile(workFile.Filepath));
                //convert byte array to hex string
                workFile.MD5Hash = BitConverter.ToString(encryptedBytes);
            }
            catch (Exception ex)
            {
                SigError creatmd5hashsigerror = new SigError
                {
                    ID = "SigCore_1",
                    Level = 2,
                    Message = string.Format("ID:{0}|Error:{1}", workFile.FileID, ex.Message),
                    Method = "CreateMD5HashFromFile"
                };
                ErrorHandler.OnErrorReceive(creatmd5hashsigerror);
                workFile.Error = ex.Message;
            }
        }
        #endregion
    }
}
