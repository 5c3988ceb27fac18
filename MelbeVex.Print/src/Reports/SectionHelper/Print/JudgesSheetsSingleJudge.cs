/*
 * Picks the judges' sheet layout for a single-judge protocol print and returns it as a one-element
 * list of Print entries. The multi-athlete layouts are chosen only when three things hold: the
 * feature is purchased, the segment's parent category has MultipleAthletesPerJudgesPage set, and
 * that setting is true. A false or null setting, or an unpurchased feature, falls through to the
 * standard single-judge layout.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    [OrisCode(PrintTable.ProtokollSingleJudgeFemale, PrintTable.ProtokollSingleJudgeMale)]
    public class JudgesSheetsSingleJudge : IPrintSectionCreator
    {
        private readonly PrintTable _orisCode;
        private readonly Segment _segment;
        public IPermissionManagement PermissionManagement { get; set; }

        public JudgesSheetsSingleJudge(Segment segment, PrintTable orisCode)
        {
            _segment = segment;
            _orisCode = orisCode;
        }

        public IList<MelbeVex.Print.ReportDocument.Print> CreatePrintSection()
        {
            // PermissionManagement is read before anything else, so it has to be assigned before
            // CreatePrintSection is called.
            if (PermissionManagement.IsFeaturePurchased(PermissionForFeature.MultipleAthletesPerJudgesPage))
            {
                if (_segment.ParentCategory.MultipleAthletesPerJudgesPage != null)
                {
                    if (_segment.ParentCategory.MultipleAthletesPerJudgesPage.Value)
                    {
                        var oneSegmentJudgesSheetsMultipleAthleteses = new List<MelbeVex.Print.ReportDocument.Print>()
                        {
                            new MelbeVex.Print.ReportDocument.Print()
                            {
                                // Only ProtokollSingleJudgeMale selects the _1_skater layout;
                                // ProtokollSingleJudgeFemale, and any other code passed in,
                                // selects the plain multi-athlete file.
                                Print1 = (_orisCode == PrintTable.ProtokollSingleJudgeMale) ? @"FMT_FSK\JL_SingleJudge_all_lanrotro_1_skater.fmt" : @"FMT_FSK\JL_SingleJudge_all_lanrotro.fmt"
                            }
                        };
                        return oneSegmentJudgesSheetsMultipleAthleteses;
                    }
                }
            }
            var oneSegmentJudgesSheets = new List<MelbeVex.Print.ReportDocument.Print>()
            {
                new MelbeVex.Print.ReportDocument.Print()
                {
                    Print1 = @"FMT_FSK\JL_SingleJudge.fmt"
                }
            };
            return oneSegmentJudgesSheets;
        }
    }
}
