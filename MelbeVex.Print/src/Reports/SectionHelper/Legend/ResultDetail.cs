/*
 * Builds the OC1111 result-detail legend: one row per skating component of the segment, short name
 * and full name both taken from the segment rule, then Rk for multi-sport competitions or Pl.
 * otherwise, with the whole list finally sorted by l_txt1.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Legend;


[OrisCode(PrintTable.OC1111)]
public class ResultDetail : ILegendSectionCreator
{
    private readonly Segment _segment;

    /// <summary>
    /// Must be assigned before CreateLegendSection.
    /// </summary>
    public ISegmentRuleFactory SegmentRuleFactory { get; set; }

    public ResultDetail(Segment segment)
    {
        _segment = segment;
    }

    public IList<legend> CreateLegendSection()
    {
        var result = new List<legend>();
        result.AddRange(GetLegend());
        return result.OrderBy(legend => legend.l_txt1).ToList();
    }

    private IEnumerable<legend> GetLegend()
    {
        // The rule is obtained from the factory on each call and handed back through Dispose after
        // all rows are yielded; AddRange enumerates to the end, so that line is reached.
        ISegmentRule segmentRule = SegmentRuleFactory.FindRuleFrom(_segment);
        IList<SkatingComponent> skatingComponents = _segment.GetSortedSkatingComponents();
        foreach (SkatingComponent skatingComponent in skatingComponents)
        {
            string shortName = segmentRule.GetSkatingComponentShortNameFor(skatingComponent,
                OutputDescriptionType.PrintTest);
            string name = segmentRule.GetSkatingComponentNameFor(skatingComponent);
            yield return new legend(shortName, name);
        }

        if (_segment.ParentCategory.ParentEvent.CompetitionSetting.IsMultiSportCompetition())
        {
            yield return new legend("Rk", "Rank");
        }
        else
        {
            yield return new legend("Pl.", "Place");
        }
        SegmentRuleFactory.Dispose(segmentRule);
    }
}
