/*
 * Asks the scoreboard to show a Screen for an AccrediationId and a result system code.
 */
namespace ServiceContracts.ScoreBoard
{
    public class ShowAutomaticScreenRequest
    {
        public string AccrediationId { get; set; }
        public string ResultSystemCode { get; set; }
        public Screen Screen { get; set; }
    }
}
