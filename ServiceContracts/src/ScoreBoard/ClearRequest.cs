/*
 * Request that carries a single ClearType value under Clear.
 */
namespace ServiceContracts.ScoreBoard
{
  public class ClearRequest
  {
    public ClearType Clear { get; set; }
  }
}
