/*
 * Holds the one string key naming the competition details region.
 */
namespace MelbeVex.Ui.Infrastructure
{
    public class CompetitionRegionDetailNames
    {
        public static readonly string CompetitionDetailsRegion = "CompetitionDetailsRegion";
    }
}
