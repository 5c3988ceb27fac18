/*
 * Builds the program-component rows of a competitor's extended results. The first row is TOT with
 * the trimmed total component score. Then each component gets a row with its factored average as
 * Value, its raw average as Value2 and a FACTOR extension; in result messages, per-judge scores
 * are added as well. The scores come from an executed-program calculator and the component names
 * and factors from the segment's rule; both are created through the injected factories and
 * returned to them after use. The rows collect in a field that is reset at the start of each call.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;
using MelbeVex.Odf.OdfHandling;
using System.Collections.Generic;

namespace MelbeVex.Odf.Builder.SubElements
{
    public class ExtendedResultComponent : IExtendedResult
    {
        #region constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="ExtendedResultComponent" /> class.
        /// </summary>
        /// <param name="odfMessageParameter">The odf message parameter.</param>
        public ExtendedResultComponent(OdfMessageParameter odfMessageParameter)
        {
            _odfMessageParameter = odfMessageParameter;
        }

        #endregion

        #region properties

        public virtual IExecutedProgramCalcFactory ExecutedProgramCalcFactory { get; set; }

        public ISegmentRuleFactory SegmentRuleFactory { get; set; }

        #endregion

        #region public members

        /// <summary>
        /// Calcs the extended result for a competitor result
        /// </summary>
        /// <param name="competitorResult">The competitor result</param>
        /// <returns>List of extendedResultsDataType from the ODF</returns>
        public List<extendedResultsDataType> GetExtendedResult(CompetitorResult competitorResult)
        {
            // Reset on every call because SetExtendedResultTotal appends to this shared field.
            _resultList = new List<extendedResultsDataType>();
            
            // In result messages, a competitor who still has to skate gets no component rows;
            // other message types go on to build them.
            if (_odfMessageParameter.MessageType == documentTypeType.DT_RESULT && competitorResult.NeedsToRun())
            {
                return _resultList;
            }

            var ipExecutedProgramCalcBase = ExecutedProgramCalcFactory.Create(competitorResult.ExecutedProgram);
            var executedProgramValue = ipExecutedProgramCalcBase.GetExecutedProgramValue();
            // Only the computed value object is used afterwards, so the calculator can be released
            // at once.
            ExecutedProgramCalcFactory.Dispose(ipExecutedProgramCalcBase);

            SetExtendedResultTotal(executedProgramValue);

            var segment = competitorResult.ParentSegment;
            var executedProgram = competitorResult.ExecutedProgram;
            // Keyed by skating component; these keys drive the loop below and are looked up in the
            // factored values and the judge-ordered components.
            var componentAverageValues = executedProgramValue.ComponentAverageValues;
            var componentAverageFactoredValues = executedProgramValue.ComponentAverageFactoredValues;
            var componentsOrderedByJudgeId = executedProgram.GetSkatingComponentOrderedByJudgeId();

            var ipSegmentRule = SegmentRuleFactory.FindRuleFrom(segment);

            foreach (var componentAverageValue in componentAverageValues)
            {
                var currentComponentResult = new extendedResultsDataType
                {
                    Type = "ER",
                    Code = "COMPONENT",
                    Pos = ipSegmentRule.GetSkatingComponentShortNameFor(componentAverageValue.Key, OutputDescriptionType.ShortName),
                    Value = componentAverageFactoredValues.ContainsKey(componentAverageValue.Key) ? componentAverageFactoredValues[componentAverageValue.Key].ToOdfScore() : null,
                    Value2 = componentAverageValue.Value.ToOdfScore()
                };

                var extensionTypes = new List<extensionType> { new extensionType("FACTOR", ipSegmentRule.GetTotalSkatingComponentFactorFor(componentAverageValue.Key).ToOdfScore()) };

                // Per-judge scores appear only in result messages and only for components present
                // in the judge-ordered map.
                if (_odfMessageParameter.MessageType == documentTypeType.DT_RESULT && componentsOrderedByJudgeId.TryGetValue(componentAverageValue.Key, out var skatingComponentValues))
                {
                    for (var skatingValueIndex = 0; skatingValueIndex < skatingComponentValues.SkatingValues.Count; skatingValueIndex++)
                    {
                        // Index 0 holds the referee's value: it is skipped unless WithOacValues is
                        // set, in which case it becomes a REFEREE extension.
                        if (!_odfMessageParameter.WithOacValues && skatingValueIndex == 0)
                            continue;

                        if (_odfMessageParameter.WithOacValues && skatingValueIndex == 0)
                        {
                            extensionTypes.Add(
                                new extensionType("REFEREE",
                                    skatingComponentValues.SkatingValues[skatingValueIndex].Value != null ? skatingComponentValues.SkatingValues[skatingValueIndex].Value.Value.ToOdfScore() : "-")
                            );
                            continue;
                        }

                        // The remaining indices become JUDGE extensions numbered by index, with
                        // "-" for a missing score; for example, four values without WithOacValues
                        // give JUDGE 1, 2 and 3.
                        extensionTypes.Add(
                            new extensionType("JUDGE", skatingValueIndex.ToString(),
                                skatingComponentValues.SkatingValues[skatingValueIndex].Value != null ? skatingComponentValues.SkatingValues[skatingValueIndex].Value.Value.ToOdfScore() : "-")
                        );
                    }
                }

                currentComponentResult.Extension = extensionTypes.ToArray();
                _resultList.Add(currentComponentResult);
            }

            SegmentRuleFactory.Dispose(ipSegmentRule);


            // A count of one means only the TOT row exists because there were no component
            // averages, so an empty list is returned instead.
            return _resultList.Count == 1 ? new List<extendedResultsDataType>() : _resultList;
        }

        #endregion

        #region private members

        private readonly OdfMessageParameter _odfMessageParameter;

        private List<extendedResultsDataType> _resultList;

        private void SetExtendedResultTotal(ExecutedProgramValue executedProgramValue)
        {
            // Uses the trimmed total component score, which becomes the Value of the TOT row.
            var totalProgramComponentScore = executedProgramValue.TotalProgramComponentScoreTrimmed;

            var currentComponentResult = new extendedResultsDataType
            {
                Type = "ER",
                Code = "COMPONENT",
                Pos = "TOT",
                Value = totalProgramComponentScore.ToOdfScore()
            };

            _resultList.Add(currentComponentResult);
        }

        #endregion
    }
}
