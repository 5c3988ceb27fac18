/*
 * Reads and writes the list of sport groups as a semicolon-separated text file with bracketed
 * section headers; each group is an index, a name and a path. LoadSportGroupSettings ignores every
 * line up to the exact line "[SportGroups]" and turns each later line with at least three fields
 * into a group. SaveSportGroupSettings writes a "[Definition]" header and a field-description line
 * before that header, so a saved file loads back. Both methods keep the field order ID;Name;Path.
 */
using DradeZa.Validator.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DradeZa.Validator.Signation.Model
{
   
    public class SportGroupSetting : ISportGroup
    {
        private string _projectname = string.Empty;
       
        private string _mainfolder = string.Empty;
        private int    _index = 0;

        public string Name { get { return _projectname; } set { _projectname = value; } }
        /// <summary>
        /// SignationViewModel passes this path to SportSetting.LoadSportSettings, so for a group it
        /// names the file that holds its sports.
        /// </summary>
        public string FileFolderPath { get { return _mainfolder; } set { _mainfolder = value; } }
        public int InternalIndex { get { return _index; } set { _index = value; } }


        public static List<SportGroupSetting> LoadSportGroupSettings(string path)
        {
            List<SportGroupSetting> sportGroupSettings = new List<SportGroupSetting>();
            bool collecting = false;

            IFilesOperation fileopertion = new FilesOperation();
            var textlines = fileopertion.GetAllLinesFromFile(path);
            // When no lines come back the result is an empty list, and the caller then supplies a
            // default group.
            if (textlines == null)
            {
                return sportGroupSettings;
            }
            foreach (string equipmentLine in textlines)
            {
                 // This is tested before the header check, so the "[SportGroups]" line itself is
                 // not parsed; once set, collecting stays on to the end of the file.
                 if(collecting)
                {
                    var equipmentValues = equipmentLine.Split(';');
                    // Blank lines split into a single field and are skipped; fields after the
                    // third are ignored.
                    if(equipmentValues.Length < 3)
                    {
                        continue;
                    }
                
                    // For "2;Tennis;tennis.cp" this gives InternalIndex 2, Name "Tennis" and
                    // FileFolderPath "tennis.cp". A non-numeric first field makes Convert.ToInt32
                    // throw and ends the load.
                    SportGroupSetting sportGroup = new SportGroupSetting()
                    {
                       InternalIndex = Convert.ToInt32(equipmentValues[0]),
                       Name = equipmentValues[1],
                       FileFolderPath = equipmentValues[2],
                    };
                    sportGroupSettings.Add(sportGroup);
                }

                if (equipmentLine != null && equipmentLine.Equals( "[SportGroups]"))
                {
                    collecting = true;
                }
            }
            return sportGroupSettings;
        }

        /// <summary>
        /// Speichern der Sport Settings
        /// </summary>
        /// <param name="savepath"></param>
        /// <param name="sportGroupSettings"></param>
        /// <returns></returns>
        public static bool SaveSportGroupSettings(string savepath, List<SportGroupSetting> sportGroupSettings)
        {
            var datalines = new List<string>();
            datalines.Add("[Definition]");
            datalines.Add("SportGroups=ID;SportGroupName;ScanFolderPath");
            datalines.Add("[SportGroups]");
            foreach (var sportGroup  in sportGroupSettings)
            {
                var dataline = new StringBuilder();
                dataline.Append(sportGroup.InternalIndex);
                dataline.Append(";");
                dataline.Append(sportGroup.Name);
                dataline.Append(";");
                dataline.Append(sportGroup.FileFolderPath);
                datalines.Add(dataline.ToString());
            }

            var fileoperation = new FilesOperation();
            var isSaved = fileoperation.WriteAllLineToFile(savepath, datalines);

            return isSaved;
        }
    }
}
