/*
 * Builds the single print-info record for a report header. It stamps the record with the local
 * current date and time and the given RSC and ORIS codes, and sets the version to "1" and the
 * correction to "0".
 */
using System;
using System.Collections.Generic;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.PrintInfo.Base
{
    public class PrintInfoBaseSectionCreator : IPrintInfoBaseSectionCreator
    {
        public IList<printinfo> CreatePrintInfoSection(string rscCode, string orisCode,bool isMultiSport)
        {
            var result = new printinfo();

            //p_Time
            result.p_date = PrintFormatExtension.ToPrintDate(DateTime.Now);
            // Formats the time as 24-hour hours and minutes, for example 14:05.
            result.p_time = DateTime.Now.ToString(@"HH:mm");
            result.p_RSC_Code = rscCode;
            result.p_ORIS_Code = orisCode;
            result.p_Version = "1";
            result.p_Correction = "0";
            return new List<printinfo> {result};
        }
    }
}
