/*
 * Holds a unit's average and base value, plus an optional minimum and maximum GOE.
 */
namespace MelbeVex.Calculation.Calculator.OfficialsAssessmentCommission
{
    public class OacUnitValues
    {
        public decimal Average { get; set; }
        public decimal BaseValue { get; set; }

        public Tuple<decimal?, decimal?> MinMaxGoe { get; set; }
    }
}
