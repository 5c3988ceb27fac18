/*
 * Carries a competitor's id, entry order, and season-best ranks and orders for short, free and
 * total. Only the id is set on construction; the rest stay zero until assigned.
 */
namespace MelbeVex.Infrastructure.Common.Calculation;

public class SeasonBestRank
{
    public int CompetitorId { get; set; }
    public int EntryOrder { get; set; }

    public int SeasonBestRankFree { get; set; }
    public int SeasonBestRankShort { get; set; }
    public int SeasonBestRankTotal { get; set; }
    public int SeasonBestOrderFree { get; set; }
    public int SeasonBestOrderShort { get; set; }
    public int SeasonBestOrderTotal { get; set; }

    public SeasonBestRank(int competitorId)
    {
        CompetitorId = competitorId;
    }
}
