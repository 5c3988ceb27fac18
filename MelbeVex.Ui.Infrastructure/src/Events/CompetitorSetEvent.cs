using Prism.Events;
using ServiceContracts.Events.Categories;

namespace MelbeVex.Ui.Infrastructure.Events
{
  /// <summary>
  ///   This event is used to set the selectedCompetition in media window views
  /// </summary>
  public class CompetitorSetEvent : PubSubEvent<ICompetitor>
  {
    /// <summary>
    /// This property belongs to the shared event instance, not to each payload, so every publisher
    /// and subscriber sees the same value.
    /// </summary>
    public CategoryTypeDto? CategoryTypeDto { get; set; }
  }
}
