using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Extensions;
using ServiceContracts.Print;

namespace MelbeVex.Print
{
    /// <summary>
    /// Report titles for report codes. The report code of a print table is its name (see the
    /// printinfo section); the title is the table's Description, else its name split into words,
    /// so "GroupProtocols" gives "Group Protocols". A code that names no table is its own title.
    /// </summary>
    public class OrisToReportNames : IOrisToReportNames
    {
        public string GetReplacementChar(string orisCode, PrintTable printTable, Segment segment)
        {
            return orisCode.GetForStartList(printTable, segment);
        }

        public string GetReportNameFrom(string orisCode, bool isMultiSport = false)
        {
            if (string.IsNullOrEmpty(orisCode)) return string.Empty;
            if (!Enum.TryParse(orisCode, out PrintTable printTable) || !Enum.IsDefined(typeof(PrintTable), printTable))
            {
                return orisCode;
            }
            FieldInfo field = typeof(PrintTable).GetField(printTable.ToString());
            string description = field?.GetCustomAttributes(typeof(DescriptionAttribute), false)
                .OfType<DescriptionAttribute>().FirstOrDefault()?.Description;
            if (!string.IsNullOrEmpty(description)) return description;
            string words = Regex.Replace(printTable.ToString().Replace('_', ' '), "(?<=[a-z0-9])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " ");
            return Regex.Replace(words, " +", " ").Trim();
        }
    }
}
