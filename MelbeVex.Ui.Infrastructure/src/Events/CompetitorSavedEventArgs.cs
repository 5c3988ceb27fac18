/*
 * Payload of CompetitorSavedEvent, carrying the id of the saved competitor.
 */
namespace MelbeVex.Ui.Infrastructure.Events
{
  public class CompetitorSavedEventArgs
  {
    public int CompetitorId { get; set; }
  }
}
