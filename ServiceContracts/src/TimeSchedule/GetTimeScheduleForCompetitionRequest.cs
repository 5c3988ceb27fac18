/*
 * Request selecting schedules by an integer competition id.
 */
namespace ServiceContracts.TimeSchedule
{
    public class GetTimeScheduleForCompetitionRequest : Request
    {
        public int CompetitionId { get; set; }
    }
}
