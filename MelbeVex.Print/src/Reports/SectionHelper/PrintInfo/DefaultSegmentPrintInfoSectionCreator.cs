/*
 * Builds the print-info section for a segment report. When the multiple-protocols feature is
 * purchased and the parent category prints several athletes per judges page, four judges-protocol
 * codes are swapped for _55_Protokoll_fur_Feldrichterblatter before mapping. The title and
 * multi-sport flag are derived from the segment and its parent category's event, and the base
 * section creator builds the result.
 */
using System.Collections.Generic;
using AutoMapper;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Reports.SectionHelper.PrintInfo.Base;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.PrintInfo;

public class DefaultSegmentPrintInfoSectionCreator : IPrintInfoSectionCreator
{
    private readonly Segment _segment;
    /// <summary>
    /// Not readonly because CreatePrintInfoSection may overwrite it with the substituted code; the
    /// change stays on the instance, so a second call already starts from _55.
    /// </summary>
    private PrintTable _orisCode;

    public IPrintInfoBaseSectionCreator BaseSectionCreator { get; set; }
    public IMapper Mapper { get; set; }
    public IPermissionManagement PermissionManagement { get; set; }
    public IResultSystemCode ResultSystemCode { get; set; }


    public DefaultSegmentPrintInfoSectionCreator(PrintTable orisCode, Segment segment)
    {
        _segment = segment;
        _orisCode = orisCode;
    }

    public IList<ReportDocument.printinfo> CreatePrintInfoSection()
    {
        var reportTitle = ResultSystemCode.GetFrom(_segment, false);
        var multiSportMode = _segment.ParentCategory.ParentEvent.CompetitionSetting.IsMultiSportCompetition();
        if (PermissionManagement.IsFeaturePurchased(PermissionForFeature.PrintingScoreJudgesProtocolMultiple))
        {
            // A null MultipleAthletesPerJudgesPage is treated like false, and the code is left
            // unchanged.
            if (_segment.ParentCategory.MultipleAthletesPerJudgesPage.HasValue)
            {
                if (_segment.ParentCategory.MultipleAthletesPerJudgesPage.Value)
                {
                    if (_orisCode == PrintTable._54_Mehrfach_Protokolle_Wertung ||
                        _orisCode == PrintTable._61_Feldrichterprotokoll_synchronized_swimming_232x320_mm ||
                        _orisCode == PrintTable._53A_Feldrichterprotokoll_portrait ||
                        _orisCode == PrintTable._60_Feldrichterprotokoll_portrait_synchronized_swimming)
                        _orisCode = PrintTable._55_Protokoll_fur_Feldrichterblatter;
                }
            }
        }
        return BaseSectionCreator.CreatePrintInfoSection(reportTitle, Mapper.Map<string>(_orisCode), multiSportMode);
    }
}
