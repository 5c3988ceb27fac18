/*
 * Computes overall medal standings for a competition setting; AinMedals is a settable flag on the
 * calculator.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Calculation.Calculator.MedalStandings
{
    public interface IMedalStandingsCalc
    {
        bool AinMedals { get; set; }
        IEnumerable<OverAllMedals> CalculateMedalStandings(CompetitionSetting competitionSetting);
    }
}
