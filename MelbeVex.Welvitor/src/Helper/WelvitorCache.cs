/*
 * Holds one settable flag, SwapAsianNamesForTv, exposed through IWelvitorCache.
 */
using MelbeVex.Infrastructure;

namespace MelbeVex.Welvitor.Helper;

public class WelvitorCache : IWelvitorCache
{
    public bool SwapAsianNamesForTv { get; set; }
}
