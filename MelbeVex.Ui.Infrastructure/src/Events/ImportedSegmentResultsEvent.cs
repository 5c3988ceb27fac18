namespace MelbeVex.Ui.Infrastructure.Events
{
  using Prism.Events;
  using ServiceContracts.Lanrotro;

  /// <summary>
  ///   This event is used to communicate about lanrotro results being imported
  /// </summary>
  public class ImportedSegmentResultsEvent : PubSubEvent<LanrotroSegmentResultPackageDto>
  {
  }
}
