/*
 * Builds a numbered list of format files to sign: every .fmt file in a sport's folder plus,
 * recursively, each .inc file named on its Include lines, then hands the list to subscribers
 * through ResultfilelistAction. GetFilesFormatfiles resets the counter and the list, and
 * GetIncFiles shares them and the _visiting set while it recurses. Paths matching the sport's
 * regex are skipped, read failures become level-2 errors, and a file already listed is not added
 * again. Includes are added before the file that names them, so they get lower IDs.
 */
using DradeZa.Validator.Model;
using DradeZa.Validator.Signation.Model;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace DradeZa.Validator.Signation
{
    public class SigCollector
    {
        #region FIELDS
        /// <summary>
        /// Last FileID handed out; IDs start at 1 and follow the order in which files are added.
        /// </summary>
        private int _counter;
        private List<IFormatFile> _workfiles;
        private readonly IFilesOperation _filesOperation;
        /// <summary>
        /// Paths currently on the recursion stack; a path is added on entry and removed when its
        /// walk ends.
        /// </summary>
        private readonly HashSet<string> _visiting = new HashSet<string>();
        #endregion


        #region PROPERTIES
        private string Ignorpatterns { get; set; }
        #endregion

        #region EVENTHANDLER
        public SigCollector()
        {
            _filesOperation = new FilesOperation();
        }

        public SigCollector(IFilesOperation filesOperation)
        {
            _filesOperation = filesOperation;
        }
        public event Action<ISport, List<IFormatFile>> ResultfilelistAction;
        private void OnFoundedfilelist(ISport sport, List<IFormatFile> files)
        {
            ResultfilelistAction?.Invoke(sport, files);
        }

        #endregion

        #region Methods
        public void GetFilesFormatfiles(ISport sport)
        {
            // Resetting here makes each call start from ID 1 with a new list, so a list already
            // passed to a subscriber is not changed by later calls.
            _counter = 0;
            _workfiles = new List<IFormatFile>();
            Ignorpatterns = sport.ExpressionFilter;

            //1. Procedure: if folder path does not exists => function exit !
            if (!_filesOperation.ValidateDirectory(sport.FileFolderPath))
            {
                //The standard operation of invoke is to call the event and send the filled list
                OnFoundedfilelist(sport, _workfiles);
                // Subscribers still receive the empty list when the folder is missing.
                return;
            }

            //2. Procedure: all and only the fmt files in the folder
            var fmtfilesinfolder = _filesOperation.GetAllFilesFromDirectory(sport.FileFolderPath, ".fmt");

            //3. Procedure: all and only the inc files in the format file
            foreach (var mainfile in fmtfilesinfolder)
            {
                var workfile = new SignationFormatFile
                {
                    Filepath = mainfile
                };

                if (!string.IsNullOrEmpty(Ignorpatterns))
                {
                    // The ignore regex is tested on the raw path before any cleanup; a skipped
                    // .fmt file is neither read nor listed.
                    var ignore = Regex.IsMatch(workfile.Filepath, Ignorpatterns);
                    if (ignore)
                    {
                        continue;
                    }
                }

                try
                {
                    //4. Procedure: filter unclenaed paths
                    //we need only paths without comments and other expressions
                    string cleanfile = RemoveInvalidCharsFromPath(mainfile);
                    // A null result from the reader makes GetFilterLines throw, so an unreadable
                    // file ends up in the catch below, yet it is still listed afterwards.
                    var unfilteredlines = _filesOperation.GetAllLinesFromFile(cleanfile);
                    var filtlines = GetFilterLines(unfilteredlines);
                    var cleanedincpaths = PreparePathLines(filtlines);

                    //cleanedincpaths should contain only .inc files
                    foreach (var incpath in cleanedincpaths)
                    {
                        //Procedure: add .inc files to list                        
                        string fullincpath = Path.Combine(sport.FileFolderPath, incpath);
                        // Path.Combine returns incpath unchanged when it is rooted. Otherwise
                        // includes resolve against the sport folder, not the including file's
                        // folder, and the same holds for nested includes.
                        GetIncFiles(sport.FileFolderPath, fullincpath);
                    }
                }
                catch (Exception ex)
                {
                    SigError loadOrderPathsINIReadError = new SigError
                    {
                        ID = "SigCollector_1",
                        Level = 2,
                        Message = string.Format("File:{0} Message:{1}", workfile.Filepath, ex.Message),
                        Method = "GetFilesFormatfiles"
                    };

                    ErrorHandler.OnErrorReceive(loadOrderPathsINIReadError);
                }

                //workfile
                bool workfilefound = _workfiles.Any(x => x.Filepath.Equals(workfile.Filepath));

                if (workfilefound)
                {
                    continue;
                }
                _counter++;
                // Example: a.fmt includes b.inc, which includes c.inc, so c gets 1, b gets 2 and a
                // gets 3.
                workfile.FileID = _counter;
                this._workfiles.Add(workfile);
            }
            //The standard operation of invoke is to call the event and send the filled list
            OnFoundedfilelist(sport, _workfiles);
        }

        /// <summary>
        /// Keeps lines where "Include" occurs anywhere and ".inc" occurs after the first character;
        /// a line starting with "Include" at position 0 is kept.
        /// </summary>
        private IEnumerable<string> GetFilterLines(IEnumerable<string> unfilteredlines)
        {
            // Both conditions ignore case. A commented line such as "// Include x.inc" passes here
            // and is dropped later in PreparePathLines.
            var filteredlines = unfilteredlines
                .Where(x => x.LastIndexOf("Include", StringComparison.OrdinalIgnoreCase) >= 0
                            && x.LastIndexOf(".inc", StringComparison.InvariantCultureIgnoreCase) > 0).ToList();
            return filteredlines;
        }

        /// <summary>
        /// Walks one include file depth-first: it skips ignored or in-progress paths, reads and
        /// follows the file's Include lines, then lists the file once. It is virtual, so a subclass
        /// can change how includes are gathered.
        /// </summary>
        protected virtual void GetIncFiles(string mainfolder, string incfilepath)
        {
            var workfile = new SignationFormatFile
            {
                Filepath = incfilepath
            };

            if (!string.IsNullOrEmpty(Ignorpatterns))
            {
                var ignore = Regex.IsMatch(workfile.Filepath, Ignorpatterns);
                if (ignore)
                {
                    return;
                }
            }

            // Add returns false for a path already on the stack, which stops a cycle such as a.inc
            // including itself. A file reached again after its walk ended is read again but not
            // listed again.
            if (!_visiting.Add(workfile.Filepath))
            {
                return;
            }

            try
            {
                //we need only paths without comments and other expressions
                string incfile = RemoveInvalidCharsFromPath(incfilepath);
                var unfilteredlines = _filesOperation.GetAllLinesFromFile(incfile);
                var filtlines = GetFilterLines(unfilteredlines);
                var cleanedincpaths = PreparePathLines(filtlines);

                foreach (var incpath in cleanedincpaths)
                {
                    GetIncFiles(mainfolder, Path.Combine(mainfolder, incpath));
                }
            }
            catch (Exception ex)
            {
                SigError loadOrderPathsINIReadError = new SigError
                {
                    ID = "SigCollector_1",
                    Level = 2,
                    Message = string.Format("File:{0} Message:{1}", workfile.Filepath, ex.Message),
                    Method = "GetIncFiles"
                };

                ErrorHandler.OnErrorReceive(loadOrderPathsINIReadError);
            }
            // Runs after the catch, so the path leaves the stack even when reading failed.
            _visiting.Remove(workfile.Filepath);
            // Files still being walked are skipped above, so an include cycle ends.
            bool workfilefound = _workfiles.Any(x => x.Filepath.Equals(workfile.Filepath));

            if (workfilefound)
            {
                return;
            }
            _counter++;
            workfile.FileID = _counter;
            _workfiles.Add(workfile);
        }

        /// <summary>
        /// Drops every character that Path.GetInvalidPathChars reports and leaves the rest of the
        /// path as it is.
        /// </summary>
        public string RemoveInvalidCharsFromPath(string filepath)
        {

            string correctedfilepath = filepath;
            foreach (char invalChar in Path.GetInvalidPathChars())
            {
                correctedfilepath = correctedfilepath.Replace(invalChar.ToString(CultureInfo.InvariantCulture), string.Empty);
            }

            return correctedfilepath;

        }

        public IEnumerable<string> PreparePathLines(IEnumerable<string> uncleanedincpaths)
        {
            var cleanedincpaths = new List<string>();
            foreach (var path in uncleanedincpaths)
            {
                var pathcleanedunfiltered = path.Trim();

                //ignore of this kind of line
                if (pathcleanedunfiltered.StartsWith("//", StringComparison.Ordinal))
                {
                    continue;
                }

                //get path without command 'Include'
                var strsplit = pathcleanedunfiltered.Split(' ')[1];
                int index = strsplit.LastIndexOf(".inc", StringComparison.InvariantCultureIgnoreCase);
                // Cuts right after the last ".inc", so "sub\a.inc;" becomes "sub\a.inc".
                string pathcleaned = strsplit.Substring(0, index + 4);

                cleanedincpaths.Add(pathcleaned);
            }
            return cleanedincpaths;
        }
        #endregion
    }
}
