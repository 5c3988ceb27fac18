/*
 * Contract for building a base config from a competition event and one of its segments.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.ReportDocument;

namespace MelbeVex.Print.Reports.SectionHelper.Config.Base
{
    public interface IConfigBase
    {
        config GenerateBase(CompetitionEvent competitionEvent, Segment segment);
    }
}
