/*
 * Builds the print-info section for the result-list reports named in its attribute. Although it is
 * constructed from a segment, it keeps only the segment's parent category. The title is therefore
 * category-level, the multi-sport flag comes from that category's event, and the mapped PrintTable
 * code is passed unchanged to the base section creator.
 */
using System.Collections.Generic;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.PrintInfo.Base;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.PrintInfo;

[OrisCode(PrintTable._21_Ergebnisliste,
    PrintTable._75_Ergebnisliste_pro_ALK_sowie_DIV,
    PrintTable._74_Platzierung_nach_ALK,
    PrintTable._76_Platzierung_nach_ALK_sowie_DIV)]
public class Results : IPrintInfoSectionCreator
{
    private readonly Category _category;
    private readonly PrintTable _orisCode;

    public IPrintInfoBaseSectionCreator BaseSectionCreator { get; set; }
    public IMapper Mapper { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }
    

    public Results(PrintTable orisCode, Segment segment)
    {
        _orisCode = orisCode;
        // The segment is dereferenced at construction, so a null segment fails here rather than
        // when the section is created.
        _category = segment.ParentCategory;
    }

    public IList<ReportDocument.printinfo> CreatePrintInfoSection()
    {
        var orisCodeFromDb = Mapper.Map<string>(_orisCode);
        var title = ResultSystemCode.GetFrom(_category, Level.Category);
        var multiSportMode = _category.ParentEvent.CompetitionSetting.IsMultiSportCompetition();

        return BaseSectionCreator.CreatePrintInfoSection(title, orisCodeFromDb, multiSportMode);
    }
}
