namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  /// <summary>
  ///   This event is used to set a skater within the singers view and draw view
  /// </summary>
  public class DrawSetNextSkaterEvent : PubSubEvent<DrawSetNextSkaterArgs>
  {
  }

  /// <summary>
  /// Competitor names are passed as display strings, not ids.
  /// </summary>
  public class DrawSetNextSkaterArgs
  {
    public string InPreparationCompetitor { get; set; }

    /// <summary>
    /// Flags a tie between the competitors.
    /// </summary>
    public bool IsTie { get; set; }

    public string NextCompetitor { get; set; }
  }
}
