/*
 * Lists the competitors of one segment in start-number order, each with start number and total
 * deductions, for the deduction protocol. CreateAthletes gets segment ranks from a calculator that
 * is created and released through the factory. It builds a base athlete per rank and then fills
 * rank and deductions. Ranks whose competitor is not found as participating in the segment are
 * left out.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print;
using MelbeVex.Print.Installer;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataAthlete;

[OrisCode(PrintTable.DEDUCTION_PROTOCOL)]
public class DeductionProtocol : IDataAthleteSectionCreator
{
    private readonly Segment _segment;
    private ICompetitorDataAthleteFactory? _competitorDataAthleteFactory;
    private ISegmentRankingCalcFactory? _segmentRankingCalcFactory;

    public ICompetitorDataAthleteFactory? CompetitorDataAthleteFactory
    {
        get => _competitorDataAthleteFactory;
        set => _competitorDataAthleteFactory = value;
    }

    public ISegmentRankingCalcFactory? SegmentRankingCalcFactory
    {
        get => _segmentRankingCalcFactory;
        set => _segmentRankingCalcFactory = value;
    }

    public DeductionProtocol(Segment segment)
    {
        _segment = segment;
    }

    public IList<ReportDocument.dataAthlete> CreateAthletes()
    {
        var athletes = new List<ReportDocument.dataAthlete>();

        var calc = _segmentRankingCalcFactory!.Create();
        // Ordering by start number makes the output follow the start order rather than the
        // placements.
        var segmentRanks = calc.CalculateRank(_segment).OrderBy(x => x.CompetitorResult!.StartNumber);
        _segmentRankingCalcFactory.Dispose(calc);
        foreach (var segmentRank in segmentRanks)
        {
            var dataAthlete = CreateDataAthleteFor(segmentRank);
            if (dataAthlete != null)
            {
                FillSegmentRank(segmentRank, dataAthlete);

                FillScores(segmentRank, dataAthlete);

                athletes.Add(dataAthlete);
            }
        }

        return athletes;
    }

    /// <summary>
    /// Returns null when GetParticipatingCompetitor finds no competitor for this segment, which
    /// makes CreateAthletes skip that rank. Event is the name of the entry category's type, or null
    /// when the entry has no category.
    /// </summary>
    private ReportDocument.dataAthlete? CreateDataAthleteFor(SegmentRank segmentRank)
    {
        var competitorResult = segmentRank.CompetitorResult!;
        var entry = competitorResult.Entry!;
        var competitor = entry.Competitor!.GetParticipatingCompetitor(_segment, competitorResult.Competitor!);
        if (competitor == null)
        {
            return null;
        }

        var category = _segment.ParentCategory!;
        var competitorDataAthlete = _competitorDataAthleteFactory!.CreateFor(competitor, category);
        var dataAthlete = competitorDataAthlete.CreateFor();
        _competitorDataAthleteFactory.Dispose(competitorDataAthlete);
        dataAthlete.StartNo = competitorResult.StartNumber.ToString();
        dataAthlete.Event = competitorResult.Entry!.Category?.Type.ToString();
        return dataAthlete;
    }

    private void FillScores(SegmentRank segmentRank, ReportDocument.dataAthlete dataAthlete)
    {
        dataAthlete.Tot_Deductions = segmentRank.TotalDeductions.ToPrintDeduction();
    }

    private void FillSegmentRank(SegmentRank segmentRank, ReportDocument.dataAthlete dataAthlete)
    {
        // The Rank column holds the start number, not the placement, so the printed protocol is
        // numbered by start order.
        dataAthlete.Rank = segmentRank.CompetitorResult!.StartNumber.ToPrintRank();
    }
}
