/*
 * Builds the print-info section for the entry list of one category. The category-level title and
 * the multi-sport flag come from the category and its parent event. The code string is the mapped
 * PrintTable value, further adjusted for the category by the GetForEntryListByEvent extension.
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

[OrisCode(PrintTable._4_Meldeliste_alphab_S_R_W_G)]
public class EntryListByEvent : IPrintInfoSectionCreator
{
    private readonly Category _category;
    private readonly PrintTable _orisCode;

    public IPrintInfoBaseSectionCreator BaseSectionCreator { get; set; }
    public IMapper Mapper { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }


    public EntryListByEvent(PrintTable orisCode, Category category)
    {
        _orisCode = orisCode;
        _category = category;
    }

    public IList<ReportDocument.printinfo> CreatePrintInfoSection()
    {
        // Unlike ProtocolHeadPage and StartList, the extension below is called without a
        // null-conditional, so this mapped string is used directly as its receiver.
        var orisCodeFromDb = Mapper.Map<string>(_orisCode);
        
        var title = ResultSystemCode.GetFrom(_category, Level.Category);
        var multiSportMode = _category.ParentEvent.CompetitionSetting.IsMultiSportCompetition();
        return BaseSectionCreator.CreatePrintInfoSection(title, orisCodeFromDb.GetForEntryListByEvent(_category),
            multiSportMode);
    }
}
