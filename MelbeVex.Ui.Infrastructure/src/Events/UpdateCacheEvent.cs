namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  /// <summary>
  ///   This event is used when competitors are added from the competitor detail view, when the associated
  ///   CompetitionStartFactory needs to be updated.
  /// </summary>
  public class UpdateCacheEvent : PubSubEvent<bool>
  {
  }
}
