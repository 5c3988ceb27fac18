namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;

  /// <summary>
  ///   Event published by the grid control view model
  ///   to block handling of selection changed in the grid.
  ///   Can only occur if a table fragment is added to the panel 1 in the ElementsMainView
  ///   if that table is not accepted then the selection shall be restored to it's correct value.
  /// </summary>
  public class ElementsGridSelectionAvailabilityEvent : PubSubEvent<bool>
  {
  }
}
