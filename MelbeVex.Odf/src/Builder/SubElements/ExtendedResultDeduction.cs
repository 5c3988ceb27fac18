/*
 * Builds the deduction rows of a competitor's extended results. The first row is TOT with the
 * total deduction from the executed-program calculator. Then comes one row per deduction recorded
 * on the executed program (minority), then one per deduction reported by the majority calculator.
 * Each row gets a DEDUCTION_DESC extension named by the deduction rule found for the segment.
 * Falls with a positive count also get _IN and _OUT extensions, and in result messages for a
 * successfully completed program, majority rows list the judges who voted for the deduction. The
 * rule and the calculators are obtained through the injected factories.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Calculation.Deductions;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Schema;
using MelbeVex.Odf.OdfHandling;
using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Odf.Builder.SubElements
{
    public class ExtendedResultDeduction : IExtendedResult
    {
        #region constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="ExtendedResultDeduction" /> class.
        /// </summary>
        /// <param name="odfMessageParameter">The odf message parameter.</param>
        public ExtendedResultDeduction(OdfMessageParameter odfMessageParameter)
        {
            _odfMessageParameter = odfMessageParameter;
        }

        #endregion

        #region properties

        public IDeductionFactory DeductionFactory { get; set; }

        public virtual IExecutedProgramCalcFactory ExecutedProgramCalcFactory { get; set; }

        public IMajorityDeductionCalcFactory MajorityDeductionCalcFactory { get; set; }

        public IMinorityDeductionCalcFactory MinorityDeductionCalcFactory { get; set; }

        public IOutputNames OutputNames { get; set; }

        #endregion

        #region public members

        public List<extendedResultsDataType> GetExtendedResult(CompetitorResult competitorResult)
        {
            var extendedResultDeductionData = new List<extendedResultsDataType>();

            // In result messages, a competitor who still has to skate gets no deduction rows at
            // all, not even TOT.
            if (_odfMessageParameter.MessageType == documentTypeType.DT_RESULT && competitorResult.NeedsToRun())
            {
                return extendedResultDeductionData;
            }

            var ipExecutedProgramCalcBase = ExecutedProgramCalcFactory.Create(competitorResult.ExecutedProgram);

            var extendedResultDeductionTotal = new extendedResultsDataType
            {
                Type = "ER",
                Code = "DEDUCTION",
                Pos = "TOT",
                Value = ipExecutedProgramCalcBase.GetExecutedProgramValue().TotalDeduction.ToOdfDeduction()
            };

            ExecutedProgramCalcFactory.Dispose(ipExecutedProgramCalcBase);

            extendedResultDeductionData.Add(extendedResultDeductionTotal);

            // Appended after TOT, so the order is always TOT, then minority deductions, then
            // majority deductions.
            extendedResultDeductionData.AddRange(GetAllDeductions(competitorResult));
            return extendedResultDeductionData;
        }

        #endregion

        #region private members

        private readonly OdfMessageParameter _odfMessageParameter;

        private void AddMajorityDeduction(CompetitorResult competitorResult, ICollection<extendedResultsDataType> extendedResultDeductions, IDeduction deductionRule)
        {
            // The calculator supplies both the majority deductions and, for each one, which judges
            // voted for it.
            var ipMajozrityDeductionCalc = MajorityDeductionCalcFactory.Create(competitorResult.ExecutedProgram);

            foreach (var deduction in ipMajozrityDeductionCalc.GetDeductions())
            {
                var extendedResultDeduction = new extendedResultsDataType
                {
                    Type = "ER",
                    Code = "DEDUCTION",
                    Pos = OutputNames.GetMajorityDeductionPositionName(deduction.Type),
                    Value = deduction.Value.ToOdfDeduction()
                };

                var extensionTypes = new List<extensionType>
                {
                    new extensionType("DEDUCTION_DESC", deductionRule.GetMajorityDeductionName(deduction.Type))
                };

                extendedResultDeductions.Add(extendedResultDeduction);

                // Judge votes are only listed in result messages and only when the program
                // completed successfully.
                if (_odfMessageParameter.MessageType == documentTypeType.DT_RESULT && competitorResult.CompletedSuccessfully())
                {
                    GetDeductionPerJudge(ipMajozrityDeductionCalc.GetDeductionPerJudge(competitorResult.ExecutedProgram.Judgements, deduction.Type), extensionTypes);
                }

                extendedResultDeduction.Extension = extensionTypes.ToArray();
            }

            MajorityDeductionCalcFactory.Dispose(ipMajozrityDeductionCalc);
        }

        private void AddMinorityDeductions(CompetitorResult competitorResult, ICollection<extendedResultsDataType> extendedResultDeductions, IDeduction deductionRule)
        {
            // Each entry maps a deduction type to its recorded value, which the minority
            // calculator turns into the deducted amount.
            var deductions = competitorResult.ExecutedProgram.Deductions;

            var ipMinorityDeductionCalc = MinorityDeductionCalcFactory.Create(competitorResult.ExecutedProgram);

            foreach (var deduction in deductions)
            {
                // The ODF value is the calculated deduction, not the recorded raw value.
                var calculatedDeduction = ipMinorityDeductionCalc.CalculateDeduction(deduction.Value, deduction.Key);

                var extendedResultDeduction = new extendedResultsDataType
                {
                    Type = "ER",
                    Code = "DEDUCTION",
                    Pos = OutputNames.GetMinorityDeductionPositionName(deduction.Key),
                    Value = calculatedDeduction.ToOdfDeduction()
                };

                var extensionTypes = new List<extensionType>
                {
                    new extensionType("DEDUCTION_DESC", deductionRule.GetDeductionName(deduction.Key))
                };

                // Fall bzw. Fall out hinzufügen falls benötigt
                if (deduction.Key == DeductionType.Falls && deduction.Value > 0)
                {
                    // The fall-in count needs no arguments; the fall-out count is derived from the
                    // calculated fall deduction and its type.
                    var fallInCount = ipMinorityDeductionCalc.CalculateFallsInDeduction();
                    var falloutCount = ipMinorityDeductionCalc.CalculateFallsOutDeduction(calculatedDeduction, deduction.Key);

                    // Both counts are formatted with ToOdfRank rather than as deduction values.
                    var fallInExtension = new extensionType(OutputNames.GetMinorityDeductionPositionName(deduction.Key) + "_IN", fallInCount.ToOdfRank())
                    {
                        Class = "ODF_EXTENDED"
                    };
                    extensionTypes.Add(fallInExtension);
                    var fallOutExtension = new extensionType(OutputNames.GetMinorityDeductionPositionName(deduction.Key) + "_OUT", falloutCount.ToOdfRank())
                    {
                        Class = "ODF_EXTENDED"
                    };
                    extensionTypes.Add(fallOutExtension);
                }

                extendedResultDeduction.Extension = extensionTypes.ToArray();

                extendedResultDeductions.Add(extendedResultDeduction);
            }
        }

        private IEnumerable<extendedResultsDataType> GetAllDeductions(CompetitorResult competitorResult)
        {
            var extendedResultDeductionData = new List<extendedResultsDataType>();

            // The deduction rule supplies the names for both passes, so it is released only after
            // both have run.
            var ipDeductionRule = DeductionFactory.FindDeductionsFor(competitorResult.ParentSegment);
            
            AddMinorityDeductions(competitorResult, extendedResultDeductionData, ipDeductionRule);

            AddMajorityDeduction(competitorResult, extendedResultDeductionData, ipDeductionRule);

            DeductionFactory.Dispose(ipDeductionRule);

            return extendedResultDeductionData.ToArray();
        }

        /// <summary>
        /// Only entries whose flag is true become JUDGE extensions with the value "D"; for example,
        /// {1: true, 2: false, 3: true} gives JUDGE 1 D and JUDGE 3 D.
        /// </summary>
        private static void GetDeductionPerJudge(IEnumerable<KeyValuePair<int, bool>> deductionsPerJudge, ICollection<extensionType> extensionTypes)
        {
            foreach (var deduction in deductionsPerJudge.Where(x => x.Value == true))
            {
                extensionTypes.Add(new extensionType("JUDGE", deduction.Key.ToString(), "D"));
            }
        }

        #endregion
    }
}
