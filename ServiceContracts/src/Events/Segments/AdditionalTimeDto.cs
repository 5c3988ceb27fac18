/*
 * Qualifier shown beside a segment time: approximate, plus or minus ten seconds, or maximum.
 */
using System.ComponentModel;

namespace ServiceContracts.Events.Segments
{
    public enum AdditionalTimeDto
    {
        [Description("approx.")]
        Approx,

        [Description("+/- 10 sec.")]
        Add10Sec,

        [Description("max.")]
        Max,
    }
}
