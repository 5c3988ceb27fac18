/*
 * Produces a LIVE_SCORE total extended result for one competitor, and only for DT_CURRENT
 * messages. It asks ExecutedProgramCalcFactory for a calculator over the competitor's executed
 * program, reads the total score, and hands the calculator back to the factory before deciding
 * whether to emit an entry.
 */
using System.Collections.Generic;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;
using MelbeVex.Odf.OdfHandling;

namespace MelbeVex.Odf.Builder.SubElements.Extended {
    public class ExtendedResultTotal : IExtendedResult {
        private readonly OdfMessageParameter _odfMessageParameter;

        public virtual IExecutedProgramCalcFactory ExecutedProgramCalcFactory { get; set; }

        public ExtendedResultTotal(OdfMessageParameter odfMessageParameter) {
            _odfMessageParameter = odfMessageParameter;
        }

        public List<extendedResultsDataType> GetExtendedResult(CompetitorResult competitorResult) {
            var extendedResult = new List<extendedResultsDataType>();
            // Other message types return an empty list before any calculator is created.
            if (_odfMessageParameter.MessageType != documentTypeType.DT_CURRENT)
                return extendedResult;

            var executedProgramCalc = ExecutedProgramCalcFactory.Create(competitorResult.ExecutedProgram);
            var totalScore = executedProgramCalc.GetExecutedProgramValue().TotalScore;
            // The calculator is not used after the score is read, so it is returned to the factory
            // here.
            ExecutedProgramCalcFactory.Dispose(executedProgramCalc);

            // A total of 0 or below gives an empty list, so only a positive score is reported.
            if (totalScore <= 0)
                return extendedResult;

            var ergDataType = new extendedResultsDataType {
                Type = "ER_EXTENDED",
                Code = "LIVE_SCORE",
                Pos = "TOT",
                Value = totalScore.ToOdfScore(),
            };
            extendedResult.Add(ergDataType);

            return extendedResult;
        }
    }
}
