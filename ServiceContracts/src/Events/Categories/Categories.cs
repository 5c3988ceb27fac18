using ServiceContracts.Events.Segments;

namespace ServiceContracts.Events.Categories;

/// <summary>
/// Nullable booleans marked per calculator type are left null where they do not apply.
/// </summary>
public class CategoryDto
{
    /// <summary>
    /// For JudgeSheets only
    /// </summary>
    public bool? AllowMixedGender { get; set; }

    /// <summary>
    /// For ICE or Judging Services only
    /// </summary>
    public CalculatorTypes? CalculatorType { get; set; }

    public string? CategoryResultSystemCode { get; set; }
    public string? CodeIndex { get; set; }
    public string? CustomLevelName { get; set; }
    public int? ExternalCategoryId { get; set; }
    public int Id { get; set; }

    /// <summary>
    /// For JudgeSheets only
    /// </summary>
    public bool? JudgesSheetsWithoutPpc { get; set; }

    public int LastGroupToSkate { get; set; }
    public Level Level { get; set; }

    /// <summary>
    /// For JudgeSheets only
    /// </summary>
    public bool? MultipleAthletesPerJudgesPage { get; set; }

    public string Name { get; set; } = null!;

    /// <summary>
    /// Can be CompetitionId or CompetitionEventId
    /// </summary>
    public int ParentEventId { get; set; }

    public ParentEventType ParentEventType { get; set; }
    public int RemainingSkaters { get; set; }
    public int SecondLastGroupToSkate { get; set; }

    /// <summary>
    /// Null when segments were not loaded, distinct from an empty list.
    /// </summary>
    public List<SegmentDto>? Segments { get; set; }
    public string ShortName { get; set; } = null!;

    public virtual int SortOrder { get; set; }

    public CategoryTypeDto Type { get; set; }
}

public class DeleteCategoryRequest
{
    public int Id { get; set; }
}

public class GetCategoryRulesRequest
{
    public int CategoryId { get; set; }
}

/// <summary>
/// Each nullable rule applies only to the calculator named in its comment; others receive null.
/// </summary>
public class GetCategoryRulesResponse
{
    /// <summary>
    /// For Ice only
    /// </summary>
    public bool? CalculateFallDeduction { get; set; }

    /// <summary>
    /// For Ice only
    /// </summary>
    public bool? DisableFallInDeduction { get; set; }

    public string? LevelMapIndex { get; set; }

    /// <summary>
    /// For JudgeSheets only
    /// </summary>
    public bool? ShowBonusOption { get; set; }
}

public class RinkOption
{
    public int Id { get; set; }
    public string Name { get; set; } = null!;
    public string VenueCode { get; set; } = null!;
    public string DisplayText { get; set; } = null!;
}

public class SaveCategoryRequest
{
    public CategoryDto Setting { get; set; } = null!;
}

public class SaveCategoryResponse
{
    public CategoryDto? Detail { get; set; }
}
