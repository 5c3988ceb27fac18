/*
 * Shows a team result Screen for a result system code, with optional highlighting.
 */
namespace ServiceContracts.ScoreBoard
{
    public class ShowResultTeamRequest
    {
        public string ResultSystemCode { get; set; }
        public Screen Screen { get; set; }
        public bool WithHighlight { get; set; }
    }
}
