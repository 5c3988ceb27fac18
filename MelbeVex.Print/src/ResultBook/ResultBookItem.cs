/*
 * Describes one extra PDF to merge into the result book: the Level it belongs to, its file path,
 * its bookmark title and its outline level string. It converts to and from one comma-separated
 * line. ToCsvString writes the four fields in order, and the string constructor reads them back in
 * that order.
 */
using MelbeVex.Infrastructure.Common;
using JetBrains.Annotations;
using System;

namespace MelbeVex.Print.ResultBook
{
    [PublicAPI]
    public class ResultBookItem
    {
        public ResultBookItem(Level eventLevel, string pdfPath, string bookmark, string level)
        {
            EventLevel = eventLevel;
            PdfPath = pdfPath;
            BookmarkTitle = bookmark;
            Level = level;
        }

        public ResultBookItem(string csvString)
        {
            // There is no quoting, so no field may contain a comma. A line with fewer than four
            // fields, or with an unknown level name, throws.
            var values = csvString.Split(',');
            EventLevel = (Level)Enum.Parse(typeof(Level), values[0]);
            PdfPath = values[1];
            BookmarkTitle = values[2];
            Level = values[3];
        }

        public string BookmarkTitle { get; set; }

        public Level EventLevel { get; set; }

        public string Level { get; set; }

        public string PdfPath { get; set; }

        public string ToCsvString()
        {
            return $"{EventLevel},{PdfPath},{BookmarkTitle},{Level}";
        }
    }
}
