/*
 * Holds competition-wide display and mode flags as plain settable properties, with no loading or
 * validation logic of its own.
 */
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.CompetitionManagement.Services.Competition;

public class CompetitionPropertiesCache : ICompetitionPropertiesCache
{
    public AdditionalLanguage AdditionalLanguage { get; set; }
    public bool IsMultiSportMode { get; set; }
    public bool IsOlympicMode { get; set; }
    public bool SwapAsianNamesForTv { get; set; }
}
