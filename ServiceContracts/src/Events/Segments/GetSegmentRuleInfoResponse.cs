/*
 * Response carrying a segment's rule name and verification name as strings.
 */
namespace ServiceContracts.Events.Segments
{
    public class GetSegmentRuleInfoResponse : Response
    {
        public string RuleName { get; set; }
        public string VerificationName { get; set; }
    }
}
