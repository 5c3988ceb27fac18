/*
 * Team variant of the result request: a Screen, a segment id and a highlight flag.
 */
namespace ServiceContracts.ScoreBoard
{
  public class PresentResultTeamRequest
  {
    public Screen Screen { get; set; }
    public int SegmentId { get; set; }
    public bool WithHighlight { get; set; }
  }
}
