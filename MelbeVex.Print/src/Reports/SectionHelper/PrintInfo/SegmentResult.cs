/*
 * Builds the print-info section for a segment's result lists, covering the two PrintTable variants
 * named in its attribute. It resolves the parent event once and uses it both for the multi-sport
 * flag and to adjust the mapped code through GetForSegmentResult. The title comes from the
 * segment, and the base section creator assembles the list.
 */
using System.Collections.Generic;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Extensions;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.PrintInfo.Base;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.PrintInfo;

[OrisCode(PrintTable._19_Ergebnisliste_Platzierung_pro_Bahn,
    PrintTable._20_Ergebnisliste_Platzierung_pro_OZ)]
public class SegmentResult : IPrintInfoSectionCreator
{
    private readonly PrintTable _orisCode;
    private readonly Segment _segment;

    public IPrintInfoBaseSectionCreator BaseSectionCreator { get; set; }
    public IMapper Mapper { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }


    public SegmentResult(PrintTable orisCode, Segment segment)
    {
        _segment = segment;
        _orisCode = orisCode;
    }

    public IList<ReportDocument.printinfo> CreatePrintInfoSection()
    { 
        var competitionEvent = _segment.ParentCategory.ParentEvent;
        var competitionSetting = competitionEvent.CompetitionSetting;
        
        var mappedOrisCode = Mapper.Map<string>(_orisCode);
        
        var title = ResultSystemCode.GetFrom(_segment, false);
        var multiSportMode = competitionSetting.IsMultiSportCompetition();
        // A null mapped code reaches the base creator as null, since the null-conditional skips
        // GetForSegmentResult.
        return BaseSectionCreator.CreatePrintInfoSection(title, 
            mappedOrisCode?.GetForSegmentResult(competitionEvent),
            multiSportMode);
    }
}
