/*
 * Carries a decimal bonus and a separate decimal variety bonus.
 */
namespace ServiceContracts.Events.Segments
{
    public class SetBonusRequest
    {
        public decimal Bonus { get; set; }

        public decimal VarietyBonus { get; set; }
    }
}
