/*
 * Builds the print-info section for a category's judges evaluation report. It uses a
 * category-level title, the multi-sport flag from the parent event's CompetitionSetting and the
 * PrintTable value mapped to its string code; the base section creator assembles the list.
 */
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.PrintInfo.Base;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Reports.SectionHelper.PrintInfo;
using System.Collections.Generic;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.PrintInfo;

[OrisCode(PrintTable._52_Auswertung_der_Wertungsrichter)]
public class Judges : IPrintInfoSectionCreator
{
    private readonly Category _category;
    private readonly PrintTable _orisCode;

    public IPrintInfoBaseSectionCreator BaseSectionCreator { get; set; }
    public IMapper Mapper { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }


    public Judges(PrintTable orisCode, Category category)
    {
        _category = category;
        _orisCode = orisCode;
    }

    public IList<ReportDocument.printinfo> CreatePrintInfoSection()
    {
        // Mapper, ResultSystemCode and BaseSectionCreator are all dereferenced in this method, so
        // each must be assigned after construction and before this call.
        var title = ResultSystemCode.GetFrom(_category, Level.Category);
        var multiSportMode = _category.ParentEvent.CompetitionSetting.IsMultiSportCompetition();
        return BaseSectionCreator.CreatePrintInfoSection(title, Mapper.Map<string>(_orisCode), multiSportMode);
    }
}
