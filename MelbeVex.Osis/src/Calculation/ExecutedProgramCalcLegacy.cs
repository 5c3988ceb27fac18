/*
 * Reports an executed program's scores exactly as stored in its legacy result rank and in the
 * legacy score of each unit, without calculating anything. The three shorter overloads all funnel
 * into the four-argument one, defaulting the reason to "Unknown" and the judge filter to a new
 * JudgeOnly. Neither the filter nor the reason changes the values returned.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation;
using MelbeVex.Infrastructure.DomainModel.Performance;

namespace MelbeVex.Osis.Calculation
{
    public class ExecutedProgramCalcLegacy : IExecutedProgramCalcBase
    {
        private readonly ExecutedProgram _executedProgram;

        public ExecutedProgramCalcLegacy(ExecutedProgram executedProgram)
        {
            _executedProgram = executedProgram;
        }

        public ExecutedProgramValue GetExecutedProgramValue()
        {
            return GetExecutedProgramValue("Unknown");
        }

        public ExecutedProgramValue GetExecutedProgramValue(string reason)
        {
            return GetExecutedProgramValue(new JudgeOnly(), reason);
        }

        public ExecutedProgramValue GetExecutedProgramValue(JudgeOnly judgeOnly)
        {
            return GetExecutedProgramValue(judgeOnly, "Unknown");
        }

        public ExecutedProgramValue GetExecutedProgramValue(JudgeOnly judgeOnly, string reason)
        {
            // Without a legacy rank the totals keep their defaults and ComponentAverageValues is
            // null, while the unit list is still built.
            var competitorResultRank = _executedProgram.Result.CompetitorResultRankLegacy;
            var value = new ExecutedProgramValue
            {
                ComponentAverageValues = competitorResultRank?.SkatingComponents,
                Units = new List<UnitValues>()
            };
            if (competitorResultRank != null)
            {
                value.TotalDeduction = competitorResultRank.DeductionScore;
                value.TotalElementScoreTrimmed = competitorResultRank.ElementScore;
                value.TotalProgramComponentScoreTrimmed = competitorResultRank.ComponentScore;
                value.TotalScore = competitorResultRank.TotalScore;
            }
            
            foreach (var unit in _executedProgram.Units)
            {
                var unitValue = new UnitValues
                {
                    Index = _executedProgram.Units.IndexOf(unit)
                };
                // Reads back through the index, which returns this same unit under the condition
                // above.
                var unitScore = _executedProgram.Units[unitValue.Index].UnitScoreLegacy;
                // Units without a legacy score are still added with default values, so Units stays
                // one-to-one with the program's units.
                if (unitScore != null)
                {
                    unitValue.UnitAverageGoeValue = unitScore.Goe;
                    unitValue.UnitBaseValue = unitScore.BaseValue;
                    unitValue.UnitBaseValueWithBonus = unitScore.BaseValueWithBonus;
                    unitValue.UnitTotalScore = unitScore.Score;
                }
                value.Units.Add(unitValue);
            }

            return value;
        }
    }
}
