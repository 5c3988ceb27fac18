/*
 * Single operation that produces a finished CpDocument for one report.
 */
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports
{
    public interface IReportCreator
    {
        CpDocument CreateReport();
    }
}
