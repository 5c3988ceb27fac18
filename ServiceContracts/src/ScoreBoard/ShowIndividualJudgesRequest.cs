/*
 * Asks to show individual judges for one accreditation identifier and result system code.
 */
namespace ServiceContracts.ScoreBoard
{
    public class ShowIndividualJudgesRequest
    {
        public string AccreditationIdentifier { get; set; }
        public string ResultSystemCode { get; set; }
    }
}
