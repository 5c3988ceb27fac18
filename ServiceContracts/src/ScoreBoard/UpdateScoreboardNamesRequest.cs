/*
 * Asks to update scoreboard names for one competition id.
 */
namespace ServiceContracts.ScoreBoard
{
    public class UpdateScoreboardNamesRequest
    {
        public int CompetitionId { get; set; }
    }
}
