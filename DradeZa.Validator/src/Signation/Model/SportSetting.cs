/*
 * Extends a sport group with a filter expression and a listtool version, and reads and writes a
 * list of sports in the same sectioned, semicolon-separated format. Loading starts after the exact
 * line "[Sports]" and needs at least four fields per line, ordered ID;Name;RegExp;ScanFolderPath.
 * The path is therefore the fourth field here but the third in the group file. Saving writes that
 * order behind a "[Definition]" header. ListtoolVersion is neither saved nor loaded;
 * SignationViewModel fills it in memory before each signing run.
 */
using DradeZa.Validator.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DradeZa.Validator.Signation.Model;
namespace DradeZa.Validator.Signation.Model
{
    public  class SportSetting: SportGroupSetting, ISport
    {
        private string _regExp = string.Empty;
        private string _listtoolversion = string.Empty;

       
        public string ExpressionFilter { get { return _regExp; } set { _regExp = value; } }
        public string ListtoolVersion { get { return _listtoolversion; } set { _listtoolversion = value; } }

       


        public static List<SportSetting> LoadSportSettings(string path)
        {
            List<SportSetting> equipmentSettings = new List<SportSetting>();
            bool collectiong = false;

            IFilesOperation fileopertion = new FilesOperation();
            var textlines = fileopertion.GetAllLinesFromFile(path);
            if (textlines == null)
            {
                return equipmentSettings;
            }
            foreach (string equipmentLine in textlines)
            {
                 // This is checked before the header test, so the "[Sports]" line is skipped and
                 // every line after it is treated as data.
                 if(collectiong)
                {
                    var equipmentValues = equipmentLine.Split(';');
                    // Lines with fewer than four fields, blank ones included, are skipped.
                    if(equipmentValues.Length < 4)
                    {
                        continue;
                    }
                
                    // For "0;Golf;^g.*;golf" this gives InternalIndex 0, Name "Golf",
                    // ExpressionFilter "^g.*" and FileFolderPath "golf". A non-numeric first field
                    // throws FormatException.
                    SportSetting equipmentSetting = new SportSetting()
                    {
                       InternalIndex = Convert.ToInt32(equipmentValues[0]),
                       Name = equipmentValues[1],
                       ExpressionFilter = equipmentValues[2],
                       FileFolderPath = equipmentValues[3],
                    };
                    equipmentSettings.Add(equipmentSetting);
                }

                if (equipmentLine != null && equipmentLine.Equals("[Sports]"))
                {
                    collectiong = true;
                }
            }
            return equipmentSettings;
        }

        /// <summary>
        /// Speichern der Sport Settings
        /// </summary>
        /// <param name="savepath"></param>
        /// <param name="sportSettings"></param>
        /// <returns></returns>
        public static bool SaveSportSettings(string savepath, List<SportSetting> sportSettings)
        {
            var datalines = new List<string>();
            datalines.Add("[Definition]");
            // Describes the field order that the loop below and LoadSportSettings both follow.
            datalines.Add("Sports=ID;SportName;RegExp;ScanFolderPath");
            datalines.Add("[Sports]");
            foreach (var sport  in sportSettings)
            {
                var dataline = new StringBuilder();
                dataline.Append(sport.InternalIndex);
                dataline.Append(";");
                dataline.Append(sport.Name);
                dataline.Append(";");
                dataline.Append(sport.ExpressionFilter);
                dataline.Append(";");
                dataline.Append(sport.FileFolderPath);
                datalines.Add(dataline.ToString());
            }

            var fileoperation = new FilesOperation();
            var isSaved = fileoperation.WriteAllLineToFile(savepath, datalines);

            return isSaved;
        }
    }
}
