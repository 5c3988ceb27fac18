/*
 * Builds the print-info section for the judges details report of one segment. The title comes from
 * the segment and the multi-sport flag from its category's event. No mapper is needed, because the
 * code handed to the base section creator is a fixed literal for both PrintTable values listed in
 * the attribute.
 */
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.PrintInfo.Base;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Reports.SectionHelper.PrintInfo;
using System.Collections.Generic;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.PrintInfo;

[OrisCode(PrintTable._65_Wertungsgericht_Details_S_W, PrintTable._66_Wertungsgericht_Details_U)]
public class JudgesDetailsSingle : IPrintInfoSectionCreator
{
    private readonly Segment _segment;

    public IPrintInfoBaseSectionCreator BaseSectionCreator { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }


    public JudgesDetailsSingle(Segment segment)
    {
        _segment = segment;
    }

    public IList<ReportDocument.printinfo> CreatePrintInfoSection()
    {
        var reportTitle = ResultSystemCode.GetFrom(_segment, false);
        var multiSportMode = _segment.ParentCategory.ParentEvent.CompetitionSetting.IsMultiSportCompetition();
        return BaseSectionCreator.CreatePrintInfoSection(reportTitle, "C77B", multiSportMode);
    }
}
