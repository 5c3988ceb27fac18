/*
 * Shows a victory ceremony place for a participant. IsFlower is a nullable bool, so it can be
 * true, false or unset.
 */
namespace ServiceContracts.ScoreBoard
{
    public class ShowVictoryCeremonyRequest
    {
        public bool? IsFlower { get; set; }
        public string ParticipantId { get; set; }
        public Place PlaceToShow { get; set; }
        public string ResultSystemCode { get; set; }
        public bool ShowTeamMembers { get; set; }
    }
}
