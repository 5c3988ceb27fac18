/*
 * Response carrying only the SwapAsianTvNames flag.
 */
namespace ServiceContracts.Welvitor
{
    public class TvNamesSettingsResponse : Response
    {
        public bool SwapAsianTvNames { get; set; }
    }
}
