namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  /// <summary>
  ///   This is used to reset modification indicator within TabController -- > true = Reset
  /// </summary>
  public class ResetModificationIndicatorEvent : PubSubEvent<bool>
  {
  }
}
