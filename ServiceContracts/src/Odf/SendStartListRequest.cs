/*
 * Start list request for one segment, with HovtpOnly and team-competition flags.
 */
namespace ServiceContracts.Odf
{
    public class SendStartListRequest : Request
    {
        public bool HovtpOnly { get; set; }

        public bool IsTeamCompetition { get; set; }

        public int SegmentId { get; set; }
    }
}
