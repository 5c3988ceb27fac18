/*
 * Builds the printed deduction rows for a segment's referee sheet. It asks the factory for the
 * segment's deduction rule, keeps only the deductions entered by the referee, orders them by
 * MapIndex, and maps each one to a row. It then hands the rule back to the factory.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataDeductionDescription
{
    [OrisCode(PrintTable.RefereeSheetStyle)]
    public class RefereeSheet : IDataDeductionsDescriptionSectionCreator
    {
        private readonly MelbeVex.Infrastructure.DomainModel.Competition.Segment _segment;

        /// <summary>
        /// Must be set before CreateDataDeductionDescriptions runs, because the constructor does
        /// not set it.
        /// </summary>
        public IDeductionFactory DeductionFactory { get; set; }

        public RefereeSheet(MelbeVex.Infrastructure.DomainModel.Competition.Segment segment)
        {
            _segment = segment;
        }

        public IList<dataDeductionDescriptions> CreateDataDeductionDescriptions()
        {
            var deductionRule = DeductionFactory.FindDeductionsFor(_segment);
            // DedNum shifts the zero-based MapIndex, so MapIndex 0 prints as "1". Every row
            // carries the same segment ID.
            var list = deductionRule.Deductions
                                    .Where(x => x.Responsible == Responsible.Referee).OrderBy(x => x.MapIndex)
                                    .Select(segmentDeductionRule => new dataDeductionDescriptions
                                    {
                                        ID = _segment.Id.ToString(),
                                        DedNum = (segmentDeductionRule.MapIndex + 1).ToString(),
                                        DedName = segmentDeductionRule.Name,
                                        DedPoints = segmentDeductionRule.Value,
                                        DedEnteredBy = segmentDeductionRule.Responsible.GetDescriptionValue()
                                    }).ToList();
            // ToList runs before the rule is released, so the query never reads a disposed rule.
            DeductionFactory.Dispose(deductionRule);
            // Empty when the rule has no referee deductions.
            return list;
        }
    }
}
