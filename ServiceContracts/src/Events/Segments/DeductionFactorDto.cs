/*
 * Describes one deduction: decimal factor, name and string value, int type and MapIndex, the
 * responsible party, and a flag for majority deduction.
 */
using ServiceContracts.Events.Segments.Parameter;

namespace ServiceContracts.Events.Segments
{
    public class DeductionFactorDto
    {
        public decimal Factor { get; set; }
        public bool IsMajorityDeduction { get; set; }
        public int MapIndex { get; set; }
        public string Name { get; set; }
        public ResponsibleDto Responsible { get; set; }
        public int Type { get; set; }
        public string Value { get; set; }
    }
}
