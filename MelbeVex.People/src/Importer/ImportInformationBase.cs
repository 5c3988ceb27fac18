/*
 * Holds the data gathered for one imported entry: its category, club, coaches, entry order,
 * substitute flag, music and planned elements for both segments, and statistics. Subclasses add
 * the athlete, couple or team the data belongs to.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using static MelbeVex.Infrastructure.DomainModel.Competition.Category;
using MelbeVex.Infrastructure.DomainModel.Performance;
using ServiceContracts.Athletes.PerformanceDetails;
using PlannedElement = ServiceContracts.Athletes.PerformanceDetails.PlannedElement;

namespace MelbeVex.People.Importer
{
  public class ImportInformationBase
  {
    #region Properties

    /// <summary>
    /// Both category fields stay null when the entry's code is not one the category helpers accept.
    /// </summary>
    public Levels? CategoryLevel { get; set; }

    public Types? CategoryType { get; set; }

    public Club Club { get; set; }

    public string Coaches { get; set; }

    public int CodeIndex { get; set; }

    public string CustomLevelName { get; set; }

    public int EntryOrder { get; set; }

    public bool IsSubstitute { get; set; }

    public Music MusicFree { get; set; }

    public Music MusicShort { get; set; }

    public IList<PlannedElement> PlannedElementsFree { get; set; }

    public IList<PlannedElement> PlannedElementsShort { get; set; }

    public Statistic Statistic { get; set; }

    #endregion Properties
  }
}
