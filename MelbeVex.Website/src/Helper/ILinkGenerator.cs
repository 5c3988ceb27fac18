/*
 * Contract for the relative page names, flag image paths, bios paths and PDF link attributes that
 * generated pages embed. Some members return a bare file name, others ready-made href attribute
 * text.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Website.Helper;

public interface ILinkGenerator
{
    string GeneratePdfLinkValue(Segment segment);

    string GetBiosLink(Competitor competitor);
    string GetBiosLinkActivator(CompetitionEvent competitionEvent, Competitor competitor);
    string GetCategoryLink(Category category, CategoryLinkType categoryLinkType);
    string GetIndexLink();
    string GetNocImageLink(string noc);
    string GetSegmentLink(Segment segment, SegmentLinkType segmentLinkType);
    string GetTeamCompetitionLink();
    string GetTeamEntryLink(CompetitionSetting competitionSetting);
}
