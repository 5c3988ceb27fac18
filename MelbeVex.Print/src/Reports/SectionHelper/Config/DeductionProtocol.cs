/*
 * Builds the one-entry config section for the deduction protocol print table. It starts from the
 * shared base config for the segment's event, switches off the time, rank, Ref and birthday
 * columns, and then fills in the judge count and the number of deductions. DeductionFactory is set
 * from outside and must be assigned before CreateConfigSection runs.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using MelbeVex.Print.Reports.SectionHelper.Config.Base;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Config
{
    [OrisCode(PrintTable.DEDUCTION_PROTOCOL)]
    public class DeductionProtocol : ConfigBase, IConfigSectionCreator
    {
        private readonly CompetitionEvent _competitionEvent;
        private readonly Segment _segment;
        
        public IDeductionFactory DeductionFactory { get; set; }
        
        public DeductionProtocol(Segment segment)
        {
            // The event is reached through the segment's category, so the segment and its parent
            // category must be non-null here.
            _competitionEvent = segment.ParentCategory.ParentEvent;
            _segment = segment;
        }

        public IList<config> CreateConfigSection()
        {
            var configBase = base.GenerateBase(_competitionEvent, _segment);
            configBase.yn_time = "n";
            configBase.yn_rank = "n";
            configBase.yn_Ref = "n";
            configBase.yn_birthday = "n";
            configBase.no_OffIT = _segment?.NumberOfJudges.ToPrintRank();
            var deduction = DeductionFactory.FindDeductionsFor(_segment);
            configBase.no_ded = deduction.Deductions.Count.ToPrintSortOrder();
            var configList = new List<config>(1)
                {
                    configBase
                };
            return configList;
        }
    }
}
