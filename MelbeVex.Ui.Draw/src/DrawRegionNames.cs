/*
 * Names of the Prism regions that the draw module's views are placed into.
 */
namespace MelbeVex.Ui.Draw
{
    public static class DrawRegionNames
    {
        public const string DrawHostRegion = "DrawHost";

        public const string DrawMainRegion = "DrawMain";
    }
}
