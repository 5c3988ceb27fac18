namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  /// <summary>
  ///   This event is used in the TabController --> specialized tab controls (e.g. for
  ///   Distribution Key) return this event with payload to notify other components that
  ///   a status change was triggered -- CompetitionPreparationController handles only changes for it's
  ///   own tab
  /// </summary>
  public class HovtpStatusChangedEvent : PubSubEvent<bool>
  {
  }
}
