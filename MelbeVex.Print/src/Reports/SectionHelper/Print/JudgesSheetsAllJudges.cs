using System.Collections.Generic;
using MelbeVex.Infrastructure.Common.Permissions;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Print
{
    using Print = MelbeVex.Print.ReportDocument.Print;

    /// <summary>
    /// Picks a judges' sheet template from a purchased feature, a category flag and the requested
    /// code. PermissionManagement must be injected before use.
    /// </summary>
    [OrisCode(PrintTable.JudgesSheetsForSingleJudgeAllOneWithLineups,    PrintTable.JudgesSheetsForSingleJudgeAllOneOneSkaterWithLineups )]
    public class JudgesSheetsAllJudges : IPrintSectionCreator
    {
        private readonly PrintTable _orisCode;
        private readonly Segment _segment;

        public JudgesSheetsAllJudges(Segment segment, PrintTable orisCode)
        {
            _segment = segment;
            _orisCode = orisCode;
        }

        public IPermissionManagement PermissionManagement { get; set; }

        public IList<Print> CreatePrintSection()
        {
            // The lanrotro templates are used only when the feature is purchased and the category
            // flag is explicitly true. A null or false flag falls through to the standard
            // template.
            if (PermissionManagement.IsFeaturePurchased(PermissionForFeature.LanrotroFeatures))
            {
                if (_segment.ParentCategory.MultipleAthletesPerJudgesPage.HasValue)
                {
                    if (_segment.ParentCategory.MultipleAthletesPerJudgesPage.Value)
                    {
                        return new List<Print>()
                        {
                            new Print()
                            {
                                // The one-skater code gets its own lanrotro layout; the other code
                                // shares the multi-athlete one.
                                Print1 =  _orisCode == PrintTable.JudgesSheetsForSingleJudgeAllOneOneSkaterWithLineups ? @"FMT_FSK\JL_SingleJudge_all_lanrotro_1_skater.fmt" : @"FMT_FSK\JL_SingleJudge_all_lanrotro.fmt"
                            }
                        };
                    }
                }
            }

            // Standard all-judges template, used whenever any of the lanrotro conditions is not
            // met.
            return new List<Print>()
            {
                new Print()
                {
                    Print1 = @"FMT_FSK\JL_SingleJudge_all.fmt"
                }
            };
        }
    }
}
