/*
 * Request pairing a Screen value with a segment id for result presentation.
 */
namespace ServiceContracts.ScoreBoard
{
  public class PresentResultRequest
  {
    public Screen Screen { get; set; }
    public int SegmentId { get; set; }
  }
}
