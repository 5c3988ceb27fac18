namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  /// <summary>
  ///   This event is used to indicate to the higher level components that an edit mode was activated
  ///   (1) Elements View (user clicked edit or selected a fragment
  /// </summary>
  public class EnableEditMode : PubSubEvent<bool>
  {
  }
}
