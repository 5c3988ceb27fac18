/*
 * Builds the deduction legend rows for the calculation report, covering either every segment of a
 * category in order or a single segment, depending on the constructor used. For each segment the
 * deduction rule's entries are sorted by map index and turned into rows numbered from one, each
 * tagged with the segment id. DeductionFactory must be set before CreateDataDeductionDescriptions
 * is called.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataDeductionDescription
{
    [OrisCode(PrintTable.DeductionsForCalculationReport,
              PrintTable.DeductionsForCalculationReportWithCodes)]
    public class DeductionsForCalculationReport : IDataDeductionsDescriptionSectionCreator
    {
        private readonly Category _category;
        private readonly MelbeVex.Infrastructure.DomainModel.Competition.Segment _segment;

        public IDeductionFactory DeductionFactory { get; set; }

        /// <summary>
        /// Each constructor sets only one of the two fields and leaves the other null, which is how
        /// CreateDataDeductionDescriptions picks its mode.
        /// </summary>
        public DeductionsForCalculationReport(Category category)
        {
            _category = category;
        }

        public DeductionsForCalculationReport(MelbeVex.Infrastructure.DomainModel.Competition.Segment segment)
        {
            _segment = segment;
        }

        public IList<dataDeductionDescriptions> CreateDataDeductionDescriptions()
        {
            var list = new List<dataDeductionDescriptions>();

            // A category takes precedence: its segments are processed in the order the category
            // returns them, and their rows are concatenated.
            if (_category != null)
            {
                foreach (var segment in _category.Segments)
                {
                    list.AddRange(GetDeductionsFor(segment));
                }
            }
            else
            {
                list.AddRange(GetDeductionsFor(_segment));
            }

            return list;
        }

        private IEnumerable<dataDeductionDescriptions> GetDeductionsFor(Segment segment)
        {
            var list = new List<dataDeductionDescriptions>();
            var deductionRule = DeductionFactory.FindDeductionsFor(segment);
            // Sorting by MapIndex keeps the printed numbering consistent with the rule's own
            // ordering regardless of how its Deductions collection is stored.
            foreach (var data in deductionRule.Deductions.OrderBy(x => x.MapIndex))
            {
                var deductionDescription = new dataDeductionDescriptions
                {
                    ID = segment.Id.ToString(),
                    DedNum = (data.MapIndex + 1).ToString(),
                    DedName = data.Name,
                    DedPoints = data.Value,
                    DedEnteredBy = data.Responsible.GetDescriptionValue()
                };
                list.Add(deductionDescription);
            }
            // Each segment's rule is released as soon as its rows are built, before the next
            // segment is looked up.
            DeductionFactory.Dispose(deductionRule);
            return list;
        }
    }
}
