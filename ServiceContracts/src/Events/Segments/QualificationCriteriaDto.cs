/*
 * Qualification criterion: best X, or best X plus the host country.
 */
using System.ComponentModel;

namespace ServiceContracts.Events.Segments
{
    public enum QualificationCriteriaDto
    {
        [Description("Best X")]
        BestX,

        [Description("Best X + host country")]
        BestXWithHostCountry,
    }
}
