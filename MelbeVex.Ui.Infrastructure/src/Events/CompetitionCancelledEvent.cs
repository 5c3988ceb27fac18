namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  /// <summary>
  ///   This event requires a competitor int parameter - int  = CompetitorA.Id
  /// </summary>
  public class CompetitionCancelledEvent : PubSubEvent<int>
  {
  }
}
