/*
 * Kinds of additional time. Approx through Enhanced take 0 to 6 implicitly, so the explicit 7 for
 * HydrationTime continues the sequence. Only the first three members have display text.
 */
using System.ComponentModel;

namespace MelbeVex.Infrastructure.Common
{
    public enum AdditionalTime
    {
        [Description("approx.")] Approx,
        [Description("+/- 10 sec.")] Add10Sec,
        [Description("max.")] Max,
        None,
        Changeover,
        Double,
        Enhanced,
        HydrationTime = 7,
    }
}
