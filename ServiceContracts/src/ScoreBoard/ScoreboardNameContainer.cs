/*
 * Holds the short, medium and long names stored under one accreditation id string.
 */
namespace ServiceContracts.ScoreBoard
{
  public class ScoreboardNameContainer
  {
    public string AccredationId { get; set; }
    public string ShortName { get; set; }
    public string MediumName { get; set; }
    public string LongName { get; set; }
  }
}
