/*
 * One planned element: its number, group, names, a transition string and a decimal base value.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.PerformanceDetails
{
    public class PlannedElement
    {
        /// <summary>
        /// Decimal keeps base values exact.
        /// </summary>
        public decimal BaseValue { get; set; }
        public ElementGroupDto ElementGroup { get; set; }

        public int ElementNo { get; set; }

        public string LongName { get; set; }

        public string Transition { get; set; }
        public string UnitName { get; set; }
    }
}
