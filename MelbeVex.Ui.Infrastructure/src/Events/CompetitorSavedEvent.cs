namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  /// <summary>
  ///   This event is used when the competitorDetailView is used among other things this event is used in the logic to show the splash image.
  ///   That logic is implemented in the CompetitionPreparation Controller
  /// </summary>
  public class CompetitorSavedEvent : PubSubEvent<CompetitorSavedEventArgs>
  {
  }
}
