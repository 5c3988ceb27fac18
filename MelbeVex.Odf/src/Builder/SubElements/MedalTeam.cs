/*
 * Produces team medals for a category once its last segment is finished. The segment's team
 * ranking is calculated, and each team ranked 1 to 3 becomes a medal. The medal's date and unit
 * come from the competition's final segment.
 */
#region Using Directives

using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;

#endregion

namespace MelbeVex.Odf.Builder.SubElements
{
  public class MedalTeam : IMedal
  {
    public ICompetitorMedal        Competitor               { get; set; }
    public IMedalRank              MedalRank                { get; set; }
    public IOdfDateTimeFormatter   OdfDateTimeFormatter     { get; set; }
    public IResultSystemCode       ResultSystemCode         { get; set; }
    public ITeamRankingCalcFactory TeamRankingCalcFactory   { get; set; }

    public List<medalType>         GetMedals(Category category)
    {
      var medals = new List<medalType>();
      
      var segment = category.GetLastSegment();

      // No segment, or an unfinished one, yields an empty list rather than provisional medals.
      if (segment == null || !segment.IsFinished())
      {
        return new List<medalType>();
      }

      
      var teamRanking = TeamRankingCalcFactory.Create(segment);
      var teamRankList = teamRanking.Calculate();
      // The calculator goes back to the factory only after Calculate has produced the list.
      TeamRankingCalcFactory.Dispose(teamRanking);

      // Every team with a total rank from 1 to 3 gets a medal, so tied ranks produce several
      // medals with the same code.
      foreach (var rank in teamRankList.Where(rank => rank.TotalRank >= 1 && rank.TotalRank <= 3))
      {
        var lastSegment = category.ParentEvent.GetLastSegmentOfCompetition();

        var medal = new medalType
        {
          Code      = MedalRank.GetMedalFromRank(rank.TotalRank),
          Date      = OdfDateTimeFormatter.GetOdfDate(lastSegment?.StartTime ?? System.DateTime.MinValue),
          Unit      = ResultSystemCode.GetFrom(lastSegment, Level.Discipline, false),
          Competitor = Competitor.CreateCompetitorFor(rank.Team, category)
        };

        medals.Add(medal);
      }

      return medals;
    }
  }
}
