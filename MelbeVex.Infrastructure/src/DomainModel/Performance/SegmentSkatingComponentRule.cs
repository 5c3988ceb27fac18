/*
 * Plain in-memory skating component rule with a type, name, short name, sort index and factor;
 * unlike SegmentSkatingComponent, it is not a DomainObject.
 */
namespace MelbeVex.Infrastructure.DomainModel.Performance;

public class SegmentSkatingComponentRule
{
    public SegmentSkatingComponentRule(int type, string name, string shortName, int mapIndex, decimal factor = 1.0m)
    {
        Type = type;
        Name = name;
        ShortName = shortName;
        MapIndex = mapIndex;
        Factor = factor;
    }

    /// <summary>
    /// Not set by the constructor, so it is null until assigned.
    /// </summary>
    public string Description { get; set; }

    public decimal Factor { get; set; }

    public int MapIndex { get; set; }

    public string Name { get; set; }

    public string ShortName { get; set; }

    public int Type { get; set; }
}
