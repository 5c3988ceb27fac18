/*
 * Wraps the file-system calls used by the collector and the signer. The line reader and the writer
 * turn exceptions into a trace plus a null or false result, while the byte reader and the
 * directory lister let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace DradeZa.Validator.Model
{
    public class FilesOperation : IFilesOperation
    {
        public List<string> GetAllLinesFromFile(string filepath)
        {
            try
            {

                return File.ReadAllLines(filepath).ToList();
            }
            catch (Exception ex)
            {
                Trace.TraceError("GetAllLinesFromFile =>" + ex.Message);
                // Callers get null rather than an empty list, so any later enumeration of the
                // result throws.
                return null;
            }
        }

        public bool WriteAllLineToFile(string filepath, IEnumerable<string> lines)
        {
            try
            {
                // StreamWriter on a path creates the file, or overwrites it if it already exists.
                using (var writer = new StreamWriter(filepath))
                {
                    foreach (string l in lines)
                    {
                        writer.WriteLine(l);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {

                Trace.TraceError("WriteAllLineToFile =>" + ex.Message);
                return false;
            }

        }

        public bool ValidateDirectory(string startfolder)
        {
            if (!Directory.Exists(startfolder))
            {
                string tracererror = string.Format("The folder {0} does not exists!", startfolder);
                Trace.TraceError(tracererror);
                return false;
            }
            return true;
        }

        public bool IsExistsFile(string filepath)
        {
            if (File.Exists(filepath))
            {
                return true;
            }

            return false;
        }

        public IEnumerable<string> GetAllFilesFromDirectory(string searchpath, string fileendingfilter)
        {
            // Only the folder's top level is searched. A path is kept when the filter appears
            // anywhere after its first character, ignoring case, so ".fmt" also keeps "a.fmt.bak".
            var searchedfiles = Directory.GetFiles(searchpath).ToList().Where(x => x.IndexOf(fileendingfilter, StringComparison.InvariantCultureIgnoreCase) > 0);
            return searchedfiles;
        }

        public byte[] GetAllBytesFromFile(string filepath)
        {
            // Exceptions such as a missing file are not caught here.
            var allbytes = File.ReadAllBytes(filepath);
            return allbytes;
        }
    }
}
