/*
 * Builds a fixed-width result code by joining five parts held in fields: discipline (3
 * characters), gender (1), event (18, itself type 8, level 8 and code index 2), phase (4) and unit
 * (8). Every public method first calls InitValues, which resets each part to dashes and stores the
 * team flag. It then fills only the parts at or above the requested Level, relying on the Level
 * enum order, so deeper parts stay dashed. GetOnlyFrom returns one part alone. Team events get
 * team values unless ignoreTeam is passed.
 */
using System.Linq;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.TimeSchedule;
using MelbeVex.Infrastructure.DtoConverter;

namespace MelbeVex.Odf.Builder.Helper;

public class ResultSystemCode : ResultSystemCodeBase, IResultSystemCode
{
    /// <summary>
    /// Each part holds dashes of its width until the requested level reaches it.
    /// </summary>
    private string _discipline;
    private string _event;
    private string _gender;
    /// <summary>
    /// Read by GetEvent, GetGender and GetUnitOfTeamEvent; when true, a team event is coded like an
    /// ordinary category.
    /// </summary>
    private bool _ignoreTeam;
    private string _phase;
    private string _unit;

    public ResultSystemCode()
    {
        InitValues(false);
    }

    /// <summary>
    /// An event fills at most discipline, gender and event; phase and unit stay dashed.
    /// </summary>
    public string GetFrom(CompetitionEvent competitionEvent, Level level, bool ignoreTeam = false)
    {
        InitValues(ignoreTeam);

        if (level >= Level.Discipline)
        {
            _discipline = GetDiscipline();
        }

        // A non-team event stops after the discipline, so gender and event stay dashed at any
        // level, giving FSK followed by 31 dashes.
        if (!competitionEvent.IsTeamCompetition)
        {
            return BuildResultSystemCode();
        }

        if (level >= Level.Gender)
        {
            _gender = "X";
        }

        if (level >= Level.Event)
        {
            // TEAM plus 14 dashes fills the whole 18-character event part, so level and code index
            // are not coded for an event.
            _event = "TEAM".PadRight(18, '-');
        }

        return BuildResultSystemCode();
    }

    /// <summary>
    /// A category has no segment, so phase and unit stay dashed even at Level.Phase or Level.Unit.
    /// </summary>
    public string GetFrom(Category category, Level level, bool ignoreTeam = false)
    {
        InitValues(ignoreTeam);

        if (level >= Level.Discipline)
        {
            _discipline = GetDiscipline();
        }

        if (level >= Level.Gender)
        {
            _gender = GetGender(category);
        }

        if (level >= Level.Event)
        {
            _event = GetEvent(category);
        }

        return BuildResultSystemCode();
    }

    public string GetFrom(Segment segment, bool ignoreTeam = false)
    {
        return GetFrom(segment, Level.Unit, ignoreTeam);
    }

    /// <summary>
    /// Gender and event come from the parent category, so the segments of one category share the
    /// first 22 characters.
    /// </summary>
    public string GetFrom(Segment segment, Level level, bool ignoreTeam=false)
    {
        InitValues(ignoreTeam);

        if (level >= Level.Discipline)
        {
            _discipline = GetDiscipline();
        }

        if (level >= Level.Gender)
        {
            _gender = GetGender(segment.ParentCategory);
        }

        if (level >= Level.Event)
        {
            _event = GetEvent(segment.ParentCategory);
        }

        if (level >= Level.Phase)
        {
            _phase = GetPhase(segment);
        }

        if (level >= Level.Unit)
        {
            _unit = GetUnit(segment);
        }

        return BuildResultSystemCode();
    }

    public string GetOnlyFrom(Segment segment, Level level, bool ignoreTeam=false)
    {
        // Needed even though no code is joined, because GetGender, GetEvent and GetUnit read
        // _ignoreTeam.
        InitValues(ignoreTeam);

        switch (level)
        {
            case Level.Discipline:
                return GetDiscipline();
            case Level.Gender:
                return GetGender(segment.ParentCategory);
            case Level.Event:
                return GetEvent(segment.ParentCategory);
            case Level.Phase:
                return GetPhase(segment);
            case Level.Unit:
                return GetUnit(segment);
        }

        return string.Empty;
    }

    public string GetOnlyFrom(Category category, Level level, bool ignoreTeam = false)
    {
        InitValues(ignoreTeam);

        switch (level)
        {
            case Level.Discipline:
                return GetDiscipline();
            case Level.Gender:
                return GetGender(category);
            case Level.Event:
                return GetEvent(category);
        }

        // Phase and unit need a segment, so those levels give an empty string here.
        return string.Empty;
    }

    private string BuildResultSystemCode()
    {
        // With the shown widths the code is 34 characters long, matching the offsets
        // ResultSystemCodeBase reads back.
        return _discipline + _gender + _event + _phase + _unit;
    }

    private static string GetDiscipline()
    {
        return "FSK";
    }

    private string GetEvent(Category category)
    {
        // A team event is coded TEAM unless ignoreTeam is set. Otherwise the category type
        // decides, and the three Cat003 types decide by CalculatorType. An unmatched combination
        // gives an empty type, which the padding below turns into eight dashes.
        var eventType = (category.ParentEvent?.IsTeamCompetition ?? false) && !_ignoreTeam
                            ? "TEAM"
                            : category.Type switch
                              {
                                  Category.Types.Men => "SINGLES",
                                  Category.Types.Ladies => "SINGLES",
                                  Category.Types.SoloIceDance => "SOLDANCE",
                                  Category.Types.IceDance => "ICEDANCE",
                                  Category.Types.Pairs => "PAIRS",
                                  Category.Types.SynchronizedSkating => "SYNCHRON",
                                  Category.Types.Cat003FreestyleCategory => category.CalculatorType switch
                                                                            {
                                                                                Category.CalculatorTypes.Cat003FreestyleSingles => "SINGLES",
                                                                                Category.CalculatorTypes.Cat003FreestyleSOL => "SOLDANCE",
                                                                                _ => string.Empty
                                                                            },
                                  Category.Types.Cat003Category => category.CalculatorType switch
                                                                   {
                                                                       Category.CalculatorTypes.Cat003Pair => "PAIRS",
                                                                       Category.CalculatorTypes.Cat003IceDancing => "ICEDANCE",
                                                                       _ => string.Empty
                                                                   },
                                  Category.Types.Cat003SynchronizedCategory => category.CalculatorType switch
                                                                               {
                                                                                   Category.CalculatorTypes.Cat003Synchronized => "SYNCHRON",
                                                                                   _ => string.Empty
                                                                               },
                                  _ => string.Empty
                              };

        // Six-character level name, or empty for an unmatched level; either way it is padded to
        // eight below.
        var categoryLevel = GetCategoryLevelRscName(category);
        var codeIndex = category.CodeIndex.MapToCodeIndexValue();
        // An empty or 0 index becomes --; otherwise it is left-padded to two digits, so 3 gives
        // 03.
        var codeIndexValue = codeIndex.Length > 0 && !codeIndex.Equals("0") ? codeIndex.PadLeft(2, '0') : "--";

        // Men at junior level with index 3, outside a youth competition, give SINGLES-JUNIOR--03.
        return eventType.PadRight(8, '-') + categoryLevel.PadRight(8, '-') + codeIndexValue;
    }

    private string GetGender(Category category)
    {
        // In a team event every category is coded X unless ignoreTeam is set.
        if ((category.ParentEvent?.IsTeamCompetition ?? false) && !_ignoreTeam)
        {
            return "X";
        }

        // Men are coded M and ladies W; solo dance and Cat003 types take gender from the event.
        return category.Type switch
               {
                   Category.Types.Men => "M",
                   Category.Types.Ladies => "W",
                   Category.Types.Pairs => "X",
                   Category.Types.IceDance => "X",
                   Category.Types.SynchronizedSkating => "X",
                   Category.Types.SoloIceDance => GetGenderByEvent(category),
                   Category.Types.Cat003FreestyleCategory => GetGenderByEvent(category),
                   Category.Types.Cat003Category => GetGenderByEvent(category),
                   Category.Types.Cat003SynchronizedCategory => GetGenderByEvent(category),
                   _ => "-"
               };
    }

    /// <summary>
    /// Any event gender other than Lady, Man or Mixed gives a single dash, which keeps the part one
    /// character wide.
    /// </summary>
    private static string GetGenderByEvent(Category category)
    {
        return category.GetEventGender() switch
               {
                   EventGender.Lady => "W",
                   EventGender.Man => "M",
                   EventGender.Mixed => "X",
                   _ => "-"
               };
    }

    private static string GetPhase(Segment segment)
    {
        // Short and both pattern dance types share QUAL, and ResultSystemCodeBase tells the
        // pattern dances apart by the PK or PD unit type. Other types give an empty phase, which
        // is padded to four dashes.
        string phaseType = segment.SegmentType switch
                          {
                              Segment.Types.Free => "FNL",
                              Segment.Types.Short => "QUAL",
                              Segment.Types.PatternDanceWithKeyPoint => "QUAL",
                              Segment.Types.PatternDanceWithoutKeyPoint => "QUAL",
                              _ => string.Empty
                          };

        // FNL becomes FNL-, so every phase is four characters.
        return phaseType.PadRight(4, '-');
    }

    private string GetUnit(Segment segment)
    {
        // A team unit replaces both the numbering and the unit type.
        var unit = GetUnitOfTeamEvent(segment);
        if (unit != null)
        {
            return unit;
        }
        
        var unitNumber = GetUnitNumber(segment);

        // Pattern dances with and without key point get PK and PD; every other segment type gets
        // 00.
        var unitType = segment.SegmentType == Segment.Types.PatternDanceWithKeyPoint ? "PK" :
                       segment.SegmentType == Segment.Types.PatternDanceWithoutKeyPoint ? "PD" : "00";

        // Number padded to four digits plus a two-letter type, then to eight; the second free
        // segment gives 000200--.
        return (unitNumber.ToOdfSortOrder().PadLeft(4, '0') + unitType).PadRight(8, '-');
    }

    /// <summary>
    ///     Gets the unit for team competition.
    /// </summary>
    private string GetUnitOfTeamEvent(Segment segment)
    {
        // Returning null, not an empty string, makes GetUnit fall back to numbering. A category
        // without a parent event also counts as non-team.
        if (segment.ParentCategory.ParentEvent?.IsTeamCompetition != true || _ignoreTeam)
        {
            return null;
        }
        
        // Each team discipline has a fixed unit; any other category type gives an empty unit,
        // padded to eight dashes.
        var unitType = segment.ParentCategory.Type switch {
            Category.Types.Men => "0001MN",
            Category.Types.Ladies => "0002LD",
            Category.Types.Pairs => "0003PR",
            Category.Types.IceDance => "0004DC",
            _ => string.Empty
        };
        return unitType.PadRight(8, '-');
    }

    /// <summary>
    /// Counts the parent category's segments of the same kind whose SortOrder is at most this
    /// one's, giving a 1-based position: free segments with SortOrder 2 and 5 are numbered 1 and 2.
    /// A segment that is neither short nor free is always 1. Equal SortOrders are counted together.
    /// </summary>
    private static int GetUnitNumber(Segment segment)
    {
        if (segment.IsShortSegment())
        {
            return segment.ParentCategory.Segments
                          .Where(segment1 => segment1.IsShortSegment())
                          .Count(parentCategorySegment => parentCategorySegment.SortOrder <= segment.SortOrder);
        }

        if (!segment.IsFreeSegment())
        {
            return 1;
        }

        return segment.ParentCategory.Segments
                      .Where(segment1 => segment1.IsFreeSegment())
                      .Count(parentCategorySegment => parentCategorySegment.SortOrder <= segment.SortOrder);
    }

    /// <summary>
    /// Every public method calls this first, so no part from an earlier call leaks into the next
    /// code.
    /// </summary>
    private void InitValues(bool ignoreTeam)
    {
        _ignoreTeam = ignoreTeam;

        _discipline = "".PadRight(3, '-');
        _gender = "".PadRight(1, '-');
        _event = "".PadRight(18, '-');
        _phase = "".PadRight(4, '-');
        _unit = "".PadRight(8, '-');
    }
}
