/*
 * Builds the print-info section for a segment's result sheets. It navigates once to the parent
 * event and reads the multi-sport flag from its CompetitionSetting. The title comes from the
 * segment, and a fixed literal code, adjusted for the event by GetForResultDetails, goes to the
 * base section creator; no mapper is involved.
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

[OrisCode(PrintTable._23_Ergebnisblatter)]
public class ResultDetails : IPrintInfoSectionCreator
{
    private readonly Segment _segment;

    public IPrintInfoBaseSectionCreator BaseSectionCreator { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }


    public ResultDetails(Segment segment)
    {
        _segment = segment;
    }

    public IList<ReportDocument.printinfo> CreatePrintInfoSection()
    {
        var competitionEvent = _segment.ParentCategory.ParentEvent;
        var multiSportMode = competitionEvent.CompetitionSetting.IsMultiSportCompetition();
        var title = ResultSystemCode.GetFrom(_segment, false);
        return BaseSectionCreator.CreatePrintInfoSection(title, "C77A".GetForResultDetails(competitionEvent), multiSportMode);
    }
}
