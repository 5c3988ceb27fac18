/*
 * Request naming a segment and the number of one of its warmup groups.
 */
namespace ServiceContracts.ScoreBoard
{
  public class PresentWarmupGroupRequest
  {
    public int SegmentId { get; set; }
    public int WarmupGroupNumber { get; set; }
  }
}
