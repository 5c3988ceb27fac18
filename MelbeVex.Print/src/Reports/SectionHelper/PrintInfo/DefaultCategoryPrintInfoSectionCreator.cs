/*
 * Builds the print-info section for a category-level report. It takes a category-level title from
 * ResultSystemCode and the multi-sport flag from the parent event's CompetitionSetting. The stored
 * PrintTable value is mapped to its string code through AutoMapper, and all three go to the
 * injected base section creator, which produces the list.
 */
using System.Collections.Generic;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Reports.SectionHelper.PrintInfo.Base;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.PrintInfo;

public class DefaultCategoryPrintInfoSectionCreator : IPrintInfoSectionCreator
{
    private readonly Category _category;
    private readonly PrintTable _orisCode;

    /// <summary>
    /// BaseSectionCreator, Mapper and ResultSystemCode are settable properties, not constructor
    /// arguments, so all three must be assigned before CreatePrintInfoSection runs.
    /// </summary>
    public IPrintInfoBaseSectionCreator BaseSectionCreator { get; set; }
    public IMapper Mapper { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }


    public DefaultCategoryPrintInfoSectionCreator(PrintTable orisCode, Category category)
    {
        _category = category;
        _orisCode = orisCode;
    }
    

    public IList<ReportDocument.printinfo> CreatePrintInfoSection()
    {
        var reportTitle = ResultSystemCode.GetFrom(_category, Level.Category);
        var multiSportMode = _category.ParentEvent.CompetitionSetting.IsMultiSportCompetition();
        return BaseSectionCreator.CreatePrintInfoSection(reportTitle, Mapper.Map<string>(_orisCode), multiSportMode);
    }
}
