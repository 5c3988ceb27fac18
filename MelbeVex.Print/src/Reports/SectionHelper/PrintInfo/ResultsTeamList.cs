/*
 * Builds the print-info section for a team results list of one segment. A short segment yields a
 * discipline-level title, and any other segment a category-level one. The mapped PrintTable code
 * is adjusted for the segment by GetForResultsTeamEvent, and the event's multi-sport flag goes
 * with both to the base section creator.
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

[OrisCode(PrintTable._22_Ergebnisliste_pro_ALK)]
public class ResultsTeamList : IPrintInfoSectionCreator
{
    private readonly PrintTable _orisCode;
    private readonly Segment _segment;

    public IPrintInfoBaseSectionCreator BaseSectionCreator { get; set; }
    public IMapper Mapper { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }

    public ResultsTeamList(PrintTable orisCode, Segment segment)
    {
        _orisCode = orisCode;
        _segment = segment;
    }

    public IList<ReportDocument.printinfo> CreatePrintInfoSection()
    {
        var orisCodeFromDb = Mapper.Map<string>(_orisCode);

        var competitionSetting = _segment.ParentCategory.ParentEvent.CompetitionSetting;

        // For example, when IsShortSegment() is true this call becomes GetFrom(_segment,
        // Level.Discipline, false).
        var title = ResultSystemCode.GetFrom(_segment, _segment.IsShortSegment() ? Level.Discipline : Level.Category, false);
        var multiSportMode = competitionSetting.IsMultiSportCompetition();
        return BaseSectionCreator.CreatePrintInfoSection(title, orisCodeFromDb.GetForResultsTeamEvent(_segment),
            multiSportMode);
    }
}
