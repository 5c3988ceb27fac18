/*
 * Row container in which Date, StartTime and FinishTime are text, so their format and any ordering
 * come from whoever fills the row. Event, Segment, JudgeFirst, JudgeLast, the nation columns,
 * NoEntries and StartNo are plain strings as well, and unassigned columns stay null.
 */
namespace MelbeVex.Print.ReportDocument
{
    /// <summary>
    /// One row of the dataSchedule section; the property names are the section's column names.
    /// </summary>
    public class dataSchedule
    {
        public string Date { get; set; }

        public string Event { get; set; }

        public string FinishTime { get; set; }

        public string JudgeFirst { get; set; }

        public string JudgeLast { get; set; }

        public string Location { get; set; }

        public string NOC { get; set; }

        public string Name { get; set; }

        public string Nation { get; set; }

        public string NoEntries { get; set; }

        public string Performance { get; set; }

        public string RSC_Code { get; set; }

        public string Resurfacing { get; set; }

        public string Segment { get; set; }

        public string StartNo { get; set; }

        public string StartTime { get; set; }
    }
}
