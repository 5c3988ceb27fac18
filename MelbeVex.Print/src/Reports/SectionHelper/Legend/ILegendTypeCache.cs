/*
 * Records legend types, tests for one, and can be cleared.
 */
namespace MelbeVex.Print.Reports.SectionHelper.Legend
{
    public interface ILegendTypeCache
    {
        void AddToLegend(LegendType type);

        void Clear();

        bool HasLegendType(LegendType type);
    }
}
