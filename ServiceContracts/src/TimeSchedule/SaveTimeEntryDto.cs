/*
 * Flags one competitor result as having no times calculated.
 */
namespace ServiceContracts.TimeSchedule
{
    public class SaveTimeEntryDto
    {
        public int CompetitorResultId { get; set; }
        public bool NoTimesCalculated { get; set; }
    }
}
