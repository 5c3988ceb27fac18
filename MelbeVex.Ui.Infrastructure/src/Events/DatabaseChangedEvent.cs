namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  /// <summary>
  ///   This event is used when a user changes the database in the settings view. It is using
  ///   a boolean as pay load, is basically not used.
  /// </summary>
  public class DatabaseChangedEvent : PubSubEvent<bool>
  {
  }
}
