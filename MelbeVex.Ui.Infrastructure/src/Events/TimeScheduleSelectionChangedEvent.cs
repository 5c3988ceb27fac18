namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  /// <summary>
  ///   This event is used when a user changes a time schedule block (payload = time schedule block id)
  ///   -- marking block as changed
  /// </summary>
  public class TimeScheduleSelectionChangedEvent : PubSubEvent<int>
  {
  }
}
