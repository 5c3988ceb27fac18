/*
 * TV name swap setting for one competition event id.
 */
namespace ServiceContracts.Welvitor
{
    public class TvNamesSettingsRequest : Request
    {
        public int CompetitionEventId { get; set; }
        public bool SwapAsianTvNames { get; set; }
    }
}
