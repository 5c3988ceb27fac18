/*
 * Builds the C520 results legend from a segment's category: disqualification codes, one row per
 * distinct known segment short name among the category's segments, a withdrawal code, and, for
 * non-multi-sport competitions, a Pl. row. For multi-sport competitions Pl. is omitted and the
 * whole list is sorted by l_txt1. LegendTypeCache must be assigned before CreateLegendSection.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.Legend;

[OrisCode(PrintTable.C520)]
public class Results : ILegendSectionCreator
{
    private readonly Category _category;
    private readonly CompetitionSetting _competitionSetting;
    public ILegendTypeCache LegendTypeCache { get; set; }

    public Results(Segment segment)
    {
        _category = segment.ParentCategory;
        _competitionSetting = _category.ParentEvent.CompetitionSetting;
    }


    public IList<legend> CreateLegendSection()
    {
        var result = new List<legend>();
        result.AddRange(GetLegend());
        // Non-multi-sport output keeps the yield order of GetLegend: DQB, DSQ, segment names, WD,
        // Pl., each only when present.
        if (!_competitionSetting.IsMultiSportCompetition())
        {
            return result;
        }
        return result.OrderBy(legend => legend.l_txt1).ToList();
    }

    private IEnumerable<legend> GetLegend()
    {
        if (LegendTypeCache.HasLegendType(LegendType.DisqualifiedForUnsportsmanlike))
        {
            yield return new legend("DQB", "Disqualified for unsportsmanlike behaviour");
        }
        if (LegendTypeCache.HasLegendType(LegendType.Disqualified))
        {
            yield return new legend("DSQ", "Disqualified");
        }
        // The set removes duplicate short names, so a category with two segments named SP yields
        // one SP row; HashSet enumeration order is not specified, so segment rows are not
        // guaranteed to follow segment order.
        var legendInfos = new HashSet<string>();
        foreach (Segment segment in _category.Segments)
        {
            legendInfos.Add(segment.GetDefaultShortName());
        }

        foreach (string info in legendInfos)
        {
            switch (info)
            {
                case "PD":
                    yield return new legend(info, "Pattern Dance");
                    break;
                case "PDK":
                    yield return new legend(info, "Pattern Dance With Key Points");
                    break;
                case "RD":
                    yield return new legend(info, "Rhythm Dance");
                    break;
                case "FD":
                    yield return new legend(info, "Free Dance");
                    break;
                case "SP":
                    yield return new legend(info, "Short Program");
                    break;
                case "FS":
                    yield return new legend(info, "Free Skating");
                    break;
                // Short names outside these six produce no legend row.
                default:
                    break;
            }
        }
        if (LegendTypeCache.HasLegendType(LegendType.WithDrawn))
        {
            yield return new legend("WD", "Withdrawn");
        }
        if (!_competitionSetting.IsMultiSportCompetition())
        {
            yield return new legend("Pl.", "Place");
        }
    }
}
