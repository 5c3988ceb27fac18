/*
 * Builds the draw-list print-info section and picks the title level by competition mode. A
 * multi-sport competition gets a segment-level title; any other gets a category-level title from
 * the segment's parent category. The mapped PrintTable code and the flag then go to the base
 * section creator.
 */
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.PrintInfo.Base;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Reports.SectionHelper.PrintInfo;
using ServiceContracts.Print;
using System.Collections.Generic;

namespace MelbeVex.Print.Reports.SectionHelper.PrintInfo;

[OrisCode(PrintTable._12_Startliste_Std_serie_pro_Altersklasse_fortl_Bahn__SW)]
public class DrawList : IPrintInfoSectionCreator
{
    private readonly PrintTable _orisCode;
    private readonly Segment _segment;

    public IPrintInfoBaseSectionCreator BaseSectionCreator { get; set; }
    public IMapper Mapper { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }


    public DrawList(PrintTable orisCode, Segment segment)
    {
        _segment = segment;
        _orisCode = orisCode;
    }

    public IList<ReportDocument.printinfo> CreatePrintInfoSection()
    {

        // Computed first because it decides which GetFrom overload supplies the title; for
        // example, a false flag leads to GetFrom(_segment.ParentCategory, Level.Category).
        var multiSportMode = _segment.ParentCategory.ParentEvent.CompetitionSetting.IsMultiSportCompetition();
        var reportTitle = multiSportMode
            ? ResultSystemCode.GetFrom(_segment, Level.Segment)
            : ResultSystemCode.GetFrom(_segment.ParentCategory, Level.Category);
        return BaseSectionCreator.CreatePrintInfoSection(reportTitle, Mapper.Map<string>(_orisCode), multiSportMode);
    }
}
