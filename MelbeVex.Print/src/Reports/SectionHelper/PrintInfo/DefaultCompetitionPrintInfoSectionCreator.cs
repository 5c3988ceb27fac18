/*
 * Builds the print-info section for a whole competition event. The title comes from
 * ResultSystemCode at event level and the multi-sport flag from the event's own
 * CompetitionSetting. The PrintTable value is mapped to its string code before all three go to the
 * base section creator.
 */
using System.Collections.Generic;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Reports.SectionHelper.PrintInfo.Base;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.PrintInfo;

public class DefaultCompetitionPrintInfoSectionCreator : IPrintInfoSectionCreator
{
    private readonly CompetitionEvent _competitionEvent;
    private readonly PrintTable _orisCode;

    public IPrintInfoBaseSectionCreator BaseSectionCreator { get; set; }
    public IMapper Mapper { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }



    /// <summary>
    /// The constructor only stores its arguments; nothing is checked until CreatePrintInfoSection
    /// dereferences the event's CompetitionSetting.
    /// </summary>
    public DefaultCompetitionPrintInfoSectionCreator(PrintTable orisCode, CompetitionEvent competitionEvent)
    {
        _competitionEvent = competitionEvent;
        _orisCode = orisCode;
    }

    public IList<ReportDocument.printinfo> CreatePrintInfoSection()
    {
        var reportTitle = ResultSystemCode.GetFrom(_competitionEvent, Level.Event);
        var multiSportMode = _competitionEvent.CompetitionSetting.IsMultiSportCompetition();
        return BaseSectionCreator.CreatePrintInfoSection(reportTitle, Mapper.Map<string>(_orisCode), multiSportMode);
    }
}
