/*
 * Builds the print-info section for a segment's start lists. The PrintTable value is mapped to a
 * string and then adjusted by GetForStartList, which receives both the original enum and the
 * segment. The title and multi-sport flag come from the segment and its parent event's
 * CompetitionSetting before everything goes to the base section creator.
 */
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.PrintInfo.Base;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Reports.SectionHelper.PrintInfo;
using System.Collections.Generic;
using MelbeVex.Print.Extensions;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.PrintInfo;

[OrisCode(PrintTable._13_Startliste_pro_Bahn__SW, PrintTable._14_Startliste_nach_TN_ALK__SW)]
public class StartList : IPrintInfoSectionCreator
{
    private readonly PrintTable _orisCode;
    private readonly Segment _segment;

    public IPrintInfoBaseSectionCreator BaseSectionCreator { get; set; }
    public IMapper Mapper { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }


    public StartList(PrintTable orisCode, Segment segment)
    {
        _segment = segment;
        _orisCode = orisCode;
    }

    public IList<ReportDocument.printinfo> CreatePrintInfoSection()
    {
        var competitionSetting = _segment.ParentCategory.ParentEvent.CompetitionSetting;

        var orisCodeFromDb = Mapper.Map<string>(_orisCode);
        // The extension gets the enum as well as its mapped string; a null mapping skips the call,
        // and null is passed on.
        orisCodeFromDb = orisCodeFromDb?.GetForStartList(_orisCode, _segment);

        var title = ResultSystemCode.GetFrom(_segment, false);
        var multiSportMode = competitionSetting.IsMultiSportCompetition();
        return BaseSectionCreator.CreatePrintInfoSection(title, orisCodeFromDb, multiSportMode);
    }
}
