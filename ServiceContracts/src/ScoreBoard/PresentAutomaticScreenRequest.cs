/*
 * Request pairing a Screen value with the segment id it applies to.
 */
namespace ServiceContracts.ScoreBoard
{
  public class PresentAutomaticScreenRequest
  {
    public Screen Screen { get; set; }
    public int SegmentId { get; set; }
  }
}
