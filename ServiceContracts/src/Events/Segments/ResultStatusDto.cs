/*
 * Publication state of a segment's results, from start list through live and intermediate to
 * official, plus partial, protested and provisional. Finished has the value 9 and no Description.
 */
using System.ComponentModel;

namespace ServiceContracts.Events.Segments
{
    public enum ResultStatusDto
    {
        [Description("Start List")]
        StartList,

        [Description("Live")]
        Live,

        [Description("Intermediate")]
        Intermediate,

        [Description("Unconfirmed")]
        Unconfirmed,

        [Description("Unofficial")]
        Unofficial,

        [Description("Official")]
        Official,

        [Description("Partial")]
        Partial,

        [Description("Protested")]
        Protested,

        [Description("Provisional")]
        Provisional,

        Finished,
    }
}
