/*
 * Accumulates LegendType flags with bitwise OR until Clear resets them; HasLegendType is true only
 * if every bit of the queried flag is set.
 */
namespace MelbeVex.Print.Reports.SectionHelper.Legend;

public class LegendTypeCache : ILegendTypeCache
{
    private LegendType _legendType;

    public void AddToLegend(LegendType type)
    {
        _legendType |= type;
    }

    public void Clear()
    {
        _legendType = LegendType.None;
    }

    public bool HasLegendType(LegendType type)
    {
        return _legendType.HasFlag(type);
    }
}
