/*
 * Announces a segment change, identified only by its result system code string.
 */
namespace ServiceContracts.ScoreBoard
{
    public class SegmentChangeRequest
    {
        public string ResultSystemCode { get; set; }
    }
}
