/*
 * Request naming one official to present by person id and segment id, with two nullable function
 * fields: one competition function and one segment official type.
 */
using ServiceContracts.Events.Officials;

namespace ServiceContracts.ScoreBoard
{
  public class PresentIndividualOfficialsRequest
  {
    public OfficialFunctionDto? CompetitionOfficialFunction { get; set; }
    public int PersonIdentifier { get; set; }
    public int SegmentId { get; set; }
    public SegmentOfficialType? SegmentOfficialFunction { get; set; }
  }
}
