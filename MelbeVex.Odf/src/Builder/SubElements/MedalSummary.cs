/*
 * Turns the calculated medal standings of a competition into summary rows of type medalNumberType.
 * Each row adds up one slice of every standing entry: TOT over all medals, X over mixed medals,
 * and M and W over the men's and ladies' categories of the non-team competition. Rows are appended
 * in that order. A row is left out when its total is zero, so a competition with no medals yields
 * an empty list.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using MelbeVex.Calculation.Calculator.MedalStandings;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;

#endregion

namespace MelbeVex.Odf.Builder.SubElements
{
  public class MedalSummary : IMedalSummary
  {
    public IMedalStandingsCalc MedalStandingsCalc { get; set; }

    public IList<medalNumberType> CreateMedalSummaryFor(CompetitionSetting competitionSetting)
    {
      var medalStandings = MedalStandingsCalc.CalculateMedalStandings(competitionSetting);

      var medalSummaryList = new List<medalNumberType>();
      // Materialised once because the standings are enumerated again for every Sum below.
      var medalStandingsReadOnly = medalStandings.ToList();

      // Skipped when no medal was awarded at all; gold, silver and bronze are then each summed
      // separately from the total.
      if (medalStandingsReadOnly.Sum(x => x.TotalMedals.Total) > 0)
      {
        var totalMedals = new medalNumberType
        {
          Type   = "TOT",
          Total  = medalStandingsReadOnly.Sum(x => x.TotalMedals.Total).ToOdfMedalRank(),
          Gold   = medalStandingsReadOnly.Sum(x => x.TotalMedals.Gold).ToOdfMedalRank(),
          Silver = medalStandingsReadOnly.Sum(x => x.TotalMedals.Silver).ToOdfMedalRank(),
          Bronze = medalStandingsReadOnly.Sum(x => x.TotalMedals.Bronze).ToOdfMedalRank()
        };

        medalSummaryList.Add(totalMedals);
      }

      if (medalStandingsReadOnly.Sum(x => x.MixedMedals.Total) > 0)
      {
        var mixedMedals = new medalNumberType
        {
          Type   = "X",
          Total  = medalStandingsReadOnly.Sum(x => x.MixedMedals.Total).ToOdfMedalRank(),
          Gold   = medalStandingsReadOnly.Sum(x => x.MixedMedals.Gold).ToOdfMedalRank(),
          Silver = medalStandingsReadOnly.Sum(x => x.MixedMedals.Silver).ToOdfMedalRank(),
          Bronze = medalStandingsReadOnly.Sum(x => x.MixedMedals.Bronze).ToOdfMedalRank()
        };

        medalSummaryList.Add(mixedMedals);
      }

      // Null when there is no non-team competition or it has no Men category; in that case the M
      // row is not produced.
      var menCategory =
        competitionSetting.GetNonTeamCompetition()?.Categories.FirstOrDefault(x => x.Type == Category.Types.Men);

      // Standings without an entry for this category are filtered out before indexing, so they
      // count as zero instead of raising KeyNotFoundException. With two entries holding men's
      // totals 2 and 1 and a third without the key, the row total is 3.
      if (menCategory != null && medalStandingsReadOnly.Where(x => x.CategoryMedals.ContainsKey(menCategory)).Sum(x => x.CategoryMedals[menCategory].Total) > 0)
      {
        var menMedals = new medalNumberType
        {
          Type   = "M",
          Total  = medalStandingsReadOnly.Where(x => x.CategoryMedals.ContainsKey(menCategory)).Sum(x => x.CategoryMedals[menCategory].Total).ToOdfMedalRank(),
          Gold   = medalStandingsReadOnly.Where(x => x.CategoryMedals.ContainsKey(menCategory)).Sum(x => x.CategoryMedals[menCategory].Gold).ToOdfMedalRank(),
          Silver = medalStandingsReadOnly.Where(x => x.CategoryMedals.ContainsKey(menCategory)).Sum(x => x.CategoryMedals[menCategory].Silver).ToOdfMedalRank(),
          Bronze = medalStandingsReadOnly.Where(x => x.CategoryMedals.ContainsKey(menCategory)).Sum(x => x.CategoryMedals[menCategory].Bronze).ToOdfMedalRank()
        };

        medalSummaryList.Add(menMedals);
      }

      // Same lookup as for men, using the Ladies category type; its row is tagged W.
      var womenCategory =
        competitionSetting.GetNonTeamCompetition()?.Categories.FirstOrDefault(x => x.Type == Category.Types.Ladies);

      if (womenCategory != null && medalStandingsReadOnly.Where(x => x.CategoryMedals.ContainsKey(womenCategory)).Sum(x => x.CategoryMedals[womenCategory].Total) > 0)
      {
        var menMedals = new medalNumberType
        {
          Type   = "W",
          Total  = medalStandingsReadOnly.Where(x => x.CategoryMedals.ContainsKey(womenCategory)).Sum(x => x.CategoryMedals[womenCategory].Total).ToOdfMedalRank(),
          Gold   = medalStandingsReadOnly.Where(x => x.CategoryMedals.ContainsKey(womenCategory)).Sum(x => x.CategoryMedals[womenCategory].Gold).ToOdfMedalRank(),
          Silver = medalStandingsReadOnly.Where(x => x.CategoryMedals.ContainsKey(womenCategory)).Sum(x => x.CategoryMedals[womenCategory].Silver).ToOdfMedalRank(),
          Bronze = medalStandingsReadOnly.Where(x => x.CategoryMedals.ContainsKey(womenCategory)).Sum(x => x.CategoryMedals[womenCategory].Bronze).ToOdfMedalRank()
        };

        medalSummaryList.Add(menMedals);
      }

      // Possibly empty, never null.
      return medalSummaryList;
    }
  }
}
