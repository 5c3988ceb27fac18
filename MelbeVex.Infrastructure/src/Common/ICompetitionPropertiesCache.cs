using MelbeVex.Infrastructure.DomainModel.Competition;

namespace MelbeVex.Infrastructure.Common
{
    public interface ICompetitionPropertiesCache
    {
        AdditionalLanguage AdditionalLanguage { get; set; }
        bool IsMultiSportMode { get; set; }
        /// <summary>
        /// When set, first and last names are swapped on TV output.
        /// </summary>
        bool IsOlympicMode { get; set; }
        /// <summary>
        /// Swap first and last names on welvitor
        /// </summary>
        bool SwapAsianNamesForTv { get; set; }
    }
}
