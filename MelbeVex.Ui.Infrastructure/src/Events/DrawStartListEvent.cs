namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;
  using ServiceContracts.Publisher;

  /// <summary>
  ///   This event is used when draw is loading a competition with it's draw list. It's used to update
  ///   indicators on the UI displaying change status. The ViewModel constructor is called before
  ///   any data  is populated from the service proxies. Thus, the Constructor can't check changes directly after
  ///   the initial data load.
  /// </summary>
  public class DrawStartListEvent : PubSubEvent<DrawStartList>
  {
  }
}
