/*
 * Turns competitors' planned elements into numbered print rows, each with a long name looked up
 * through LongNameFinder. PlannedElementsData works on one segment: for each competitor result it
 * picks the short or free planned list, depending on that result's segment type, and emits nothing
 * when the category sets JudgesSheetsWithoutPpc to true. PlannedProgramContent works on a whole
 * category: for each entry it emits both the short and the free list, tagged in Info as 1 and 2.
 * In team events it expands each team into its members and uses each member's participation type
 * to choose the element group. LongNameFinder must be set before either creator is used.
 */
using System.Collections.Generic;
using System.Linq;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.BasicComponents;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Performance;
using MelbeVex.Print.Installer;
using MelbeVex.Print.ReportDocument;
using ServiceContracts.Print;

namespace MelbeVex.Print.Reports.SectionHelper.DataElements
{
  [OrisCode(PrintTable.html011, PrintTable.html012, PrintTable.html045, PrintTable.html047, PrintTable.html052,
    PrintTable.html048, PrintTable.html053, PrintTable.html046, PrintTable.html051, PrintTable.html049,
    PrintTable.html050)]
  public class PlannedElementsData : IDataElementsSectionCreator
  {
    private readonly Segment _segment;
    /// <summary>
    /// Replaced with a fresh list by InitializationFill for each competitor result, and
    /// CreateDataElementsFrom copies its rows into the result.
    /// </summary>
    private IList<dataElements> _dataElementsList;
    private string _id;
    IList<PlannedElement> _units;

    public PlannedElementsData(Segment segment)
    {
      _segment = segment;
    }

    public ILongNameFinder LongNameFinder { get; set; }

    public IList<dataElements> CreateDataElementsFrom()
    {
      var category = _segment.ParentCategory;
      var result = new List<dataElements>();
      // A null flag counts as false, so rows are still produced.
      if (category.JudgesSheetsWithoutPpc.HasValue)
      {
        if (category.JudgesSheetsWithoutPpc.Value)
          return result;
      }
      foreach (var competitorResult in _segment.CompetitorResults)
      {
        InitializationFill(competitorResult);
        FillDataElements();
        result.AddRange(_dataElementsList);
      }
      return result;
    }

    private void FillDataElements()
    {
      // After InitializationFill this is never null, because it falls back to an empty list; the
      // guard covers a call made before any initialisation.
      if (_units == null)
        return;

      // ElementNo is the 1-based position in the planned list, so the third element gets "3"; null
      // entries in the list produce a row with a null name.
      for (int i = 0; i < _units.Count; i++)
      {
        var unit = _units[i];
        var element = new dataElements
        {
          ID = _id,
          ElementName = unit?.UnitName,
          ElementNo = (i + 1).ToString(),
          Description = LongNameFinder.GetLongNameFrom(unit?.UnitName, _segment),
          Transition = unit?.Transition,
        };

        _dataElementsList.Add(element);
      }
    }

    private void InitializationFill(CompetitorResult competitorResult)
    {
      _dataElementsList = new List<dataElements>();
      var competitor = competitorResult.Entry.Competitor.GetParticipatingCompetitor(_segment, competitorResult.Competitor);
      // The short list is used only when the result's parent segment reports IsShortSegment; every
      // other segment type takes the free list.
      if (competitorResult.ParentSegment.IsShortSegment())
        _units = competitor?.PlannedElementsShort ?? new List<PlannedElement>();
      else
        _units = competitor?.PlannedElementsFree ?? new List<PlannedElement>();

      _id = competitor?.Id.ToString();
    }
  }

  [OrisCode(PrintTable.html044)]
  public class PlannedProgramContent : IDataElementsSectionCreator
  {
    private readonly Category _category;

    public PlannedProgramContent(Category category)
    {
      _category = category;
    }

    public ILongNameFinder LongNameFinder { get; set; }

    public IList<dataElements> CreateDataElementsFrom()
    {
      var result = new List<dataElements>();
      var isTeam = _category.ParentEvent.IsTeamCompetition;
      foreach (var competitor in _category.Entries)
      {
        if (isTeam)
        {
          // A competitor that is not a Team gives null here, then an empty dictionary, so that
          // entry adds no rows.
          var team = competitor.Competitor as Team;
          foreach (var member in team?.Members ?? new Dictionary<Competitor, TeamMember>())
          {
            var shortElements =
              member.Key.PlannedElementsShort.Select(element => element.UnitName).ToList();
            // The member's participation type takes the place of the category type when the
            // element group is chosen; 1 marks short and 2 marks free in Info.
            result.AddRange(GetElements(shortElements, member.Key, member.Value.ParticipationType,
              Segment.Types.Short, 1));

            var freeElements = member.Key.PlannedElementsFree.Select(element => element.UnitName).ToList();
            result.AddRange(GetElements(freeElements, member.Key, member.Value.ParticipationType, Segment.Types.Free,
              2));
          }
        }
        else
        {
          var shortElements =
            competitor.Competitor.PlannedElementsShort.Select(element => element.UnitName).ToList();
          // Outside team events, the entry's own category type chooses the element group.
          result.AddRange(GetElements(shortElements, competitor.Competitor, competitor.Category.Type,
            Segment.Types.Short, 1));

          var freeElements = competitor.Competitor.PlannedElementsFree.Select(element => element.UnitName).ToList();
          result.AddRange(GetElements(freeElements, competitor.Competitor, competitor.Category.Type,
            Segment.Types.Free, 2));
        }
      }
      return result;
    }

    /// <summary>
    /// Maps category and segment type to the element group used for long-name lookup; for example,
    /// Pair with Free gives PairLong, and IceDance with any segment other than Short gives
    /// FreeDance.
    /// </summary>
    static ElementGroup GetElementGroup(Category.Types categoryType, Segment.Types segmentType)
    {
      switch (categoryType)
      {
        case Category.Types.Male:
        case Category.Types.Female:
          return ElementGroup.Senior;

        case Category.Types.Combination:
          return ElementGroup.Combination;

        case Category.Types.Pair:
          switch (segmentType)
          {
            case Segment.Types.Short:
              return ElementGroup.PairShort;
            case Segment.Types.Free:
              return ElementGroup.PairLong;
            case Segment.Types.RhythmicalSkating:
              return ElementGroup.PairRhythm;
            case Segment.Types.FreestyleSkating:
              return ElementGroup.PairFree;
            default:
              return ElementGroup.None;
          }
        case Category.Types.IceDance:
          return (segmentType == Segment.Types.Short) ? ElementGroup.DanceShort : ElementGroup.FreeDance;

        default:
          return ElementGroup.None;
      }
    }

    private IEnumerable<dataElements> GetElements(IList<string> elements, Competitor competitor,
      Category.Types categoryType, Segment.Types segmentType, int number)
    {
      // A null list yields an empty row set instead of throwing.
      if (elements == null)
        return new List<dataElements>();

      // ElementNo counts from 1 within the list, and Info carries the segment number passed in.
      return elements.Select((element, index) => new dataElements
      {
        ID = competitor.Id.ToString(),
        ElementName = element,
        ElementNo = (index + 1).ToString(),
        Description = LongNameFinder.GetLongNameFrom(element, GetElementGroup(categoryType, segmentType)),
        Info = number.ToString(),
      }).ToList();
    }
  }
}
