/*
 * Builds the link strings placed into generated pages. Page links are derived from an entity's
 * 1-based position in the competition's category or segment list, zero-padded to three digits. PDF
 * links combine a report name from the common codes with a folder from ResultSystemCode into a
 * file name. The common codes are created per call for the competition type and released through
 * the same factory.
 */
using AutoMapper;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.Extensions;
using ServiceContracts.Print;
using System;
using System.Linq;

namespace MelbeVex.Website.Helper;

public class LinkGenerator : ILinkGenerator
{
    /// <summary>
    /// All collaborators are property-injected and used only by the PDF and bios methods; the
    /// positional page links need none of them.
    /// </summary>
    public ICommonCodesFactory CommonCodesFactory { get; set; }
    public IConfigurationHelper ConfigurationHelper { get; set; }
    public IMapper Mapper { get; set; }
    public IOrisToReportNames OrisToReportNames { get; set; }
    public IPdfFileNameCreator PdfFileNameCreator { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }

    public string GeneratePdfLinkValue(Segment segment)
    {
        if (!segment.IsStartingOrderReady())
        {
            return "";
        }

        var commonCodes = CommonCodesFactory.CreateCommonCodes(segment.ParentCategory.ParentEvent.CompetitionSetting.CompetitionType);

        var printTable = segment.IsFinished() ? PrintTable.Results : PrintTable.StartList;
        var reportName = Mapper.Map<string>(printTable);
        // The mapped report name is adjusted per segment by OrisToReportNames before the
        // common-codes lookup.
        reportName = OrisToReportNames.GetReplacementChar(reportName, printTable, segment);
        // Spaces are stripped from the report name, so "Start List" would become "StartList".
        var printFileName = commonCodes.GetReportNameFrom(reportName).Replace(" ", "");

        var folder = ResultSystemCode.GetFrom(segment);
        var link = PdfFileNameCreator.GenerateFilename(folder, printFileName);
        var linkValue = "href=" + link + " target=\"_blank\"";
        // The common codes instance is handed back to the factory that created it.
        CommonCodesFactory.Dispose(commonCodes);

        return linkValue;
    }

    /// <summary>
    /// A null competitor or an empty federation id falls back to "0".AddIsuFs(). The id is
    /// lower-cased and placed under "/bios/" with an ".htm" extension.
    /// </summary>
    public string GetBiosLink(Competitor competitor = null)
    {
        var federationId = competitor?.GetFederationId().AddIsuFs();
        if (string.IsNullOrEmpty(federationId))
        {
            federationId = "0".AddIsuFs();
        }

        return "/bios/" + federationId.ToLower() + ".htm";
    }

    /// <summary>
    /// Returns the CSS class "disableBiosLink" when the event has no website settings, the
    /// activator flag is off, or the competitor has no federation id. An empty string leaves the
    /// link enabled.
    /// </summary>
    public string GetBiosLinkActivator(CompetitionEvent competitionEvent, Competitor competitor = null)
    {
        if (competitionEvent.CompetitionSetting.Website == null)
        {
            return "disableBiosLink";
        }

        var federationIdExist = !string.IsNullOrEmpty(competitor?.GetFederationId());
        if (!(competitionEvent.CompetitionSetting.Website.BiosLinkActivator && federationIdExist))
        {
            return "disableBiosLink";
        }

        return string.Empty;
    }

    public string GetCategoryLink(Category category, CategoryLinkType categoryLinkType)
    {
        var link = "CAT";
        // IndexOf plus one gives a 1-based position: the third category yields "CAT003RS.htm" for
        // results. A category missing from the list gets position 0, giving "CAT000".
        var categoryPosition = category.ParentEvent.CompetitionSetting.GetAllCategories().ToList().IndexOf(category) + 1;
        link += (categoryPosition).ToString().PadLeft(3, '0');

        switch (categoryLinkType)
        {
            case CategoryLinkType.Entries:
                link += "EN";
                break;
            case CategoryLinkType.Results:
                link += "RS";
                break;
        }

        link += ".htm";
        return link;
    }

    public string GetIndexLink()
    {
        return "index.htm";
    }

    public string GetNocImageLink(string noc)
    {
        return "../flags/" + noc?.ToUpper() + ".GIF";
    }

    public string GetSegmentLink(Segment segment, SegmentLinkType segmentLinkType)
    {
        var link = "SEG";
        // Non-team segments sort before team segments, because false orders before true. The rest
        // are ordered by category level, category type, sort order and segment type, and the
        // segment's 1-based index in that order is padded to three digits.
        var segmentPosition = segment.ParentCategory.ParentEvent.CompetitionSetting.GetAllSegments().OrderBy(x => x.ParentCategory.ParentEvent.IsTeamCompetition)
                                                                .ThenBy(x => x.ParentCategory.Level)
                                                                .ThenBy(x => x.ParentCategory.Type)
                                                                .ThenBy(x => x.SortOrder)
                                                                .ThenBy(x => x.SegmentType)
                                                                .ToList()
                                                                .IndexOf(segment) + 1;
        link += (segmentPosition).ToString().PadLeft(3, '0');

        switch (segmentLinkType)
        {
            // The fifth segment yields "SEG005OF.htm" for Judge and "SEG005.htm" for
            // SegmentResult.
            case SegmentLinkType.Judge:
                link += "OF";
                break;
            case SegmentLinkType.SegmentResult:
                // link is already non-null here, so the assignment leaves it unchanged and result
                // pages get no suffix.
                link ??= "";
                break;
        }

        link += ".htm";
        return link;
    }

    public string GetTeamCompetitionLink()
    {
        // Every team competition shares one fixed results page name.
        return "TEC001RS.htm";
    }

    /// <summary>
    /// Follows the same steps as GeneratePdfLinkValue, but always uses the TeamEntries report. The
    /// folder comes from the event's team competition at event level.
    /// </summary>
    public string GetTeamEntryLink(CompetitionSetting competitionSetting)
    {
        var commonCodes = CommonCodesFactory.CreateCommonCodes(competitionSetting.CompetitionType);
        var reportName = Mapper.Map<string>(PrintTable.TeamEntries);
        var printFileName = commonCodes.GetReportNameFrom(reportName).Replace(" ", "");
        var folder = ResultSystemCode.GetFrom(competitionSetting.GetTeamCompetition(), Level.Event);
        var link = PdfFileNameCreator.GenerateFilename(folder, printFileName);
        var linkValue = "href=" + link + " target=\"_blank\"";
        CommonCodesFactory.Dispose(commonCodes);

        return linkValue;
    }
}
