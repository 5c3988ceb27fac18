/*
 * Hands out report creators for a PrintTable value, which the parameters call orisCode. The value
 * is paired with an event, a category, a segment, or a segment plus a competitor. A Dispose method
 * receives a creator back.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports
{
    public interface IReportFactory
    {
        void Dispose(IReportCreator reportCreator);

        IReportCreator ReportFor(PrintTable orisCode, CompetitionEvent competitionEvent);

        IReportCreator ReportFor(PrintTable orisCode, Category category);

        IReportCreator ReportFor(PrintTable orisCode, Segment segment);

        IReportCreator ReportFor(PrintTable orisCode, Segment segment, Competitor competitor);
    }
}
