using System;
using System.Linq;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Infrastructure.Models;

/// <summary>
/// A bus partition: staging, sport and discipline plus up to three custom codes (event, venue,
/// ...), written as the codes joined by "/".
/// </summary>
public class BusPartitionDefinition : IBusPartitionDefinition
{
    public BusPartitionDefinition(IStaging staging, ISport sport, IDiscipline discipline, ICode custom1 = null, ICode custom2 = null, ICode custom3 = null)
    {
        Staging = staging;
        Sport = sport;
        Discipline = discipline;
        Custom1 = custom1;
        Custom2 = custom2;
        Custom3 = custom3;
    }

    public IStaging Staging { get; }

    public ISport Sport { get; }

    public IDiscipline Discipline { get; }

    public ICode Custom1 { get; }

    public ICode Custom2 { get; }

    public ICode Custom3 { get; }

    private ICode[] Segments => new ICode[] { Staging, Sport, Discipline, Custom1, Custom2, Custom3 };

    /// <summary>
    /// Joins the codes with the separator; trailing missing custom codes are left out.
    /// </summary>
    public string GetBusPartitionDefinitionString()
    {
        var codes = Segments.Select(p => p?.Code ?? string.Empty).ToList();
        while (codes.Count > 3 && codes[codes.Count - 1].Length == 0)
        {
            codes.RemoveAt(codes.Count - 1);
        }

        return string.Join(BusPartitionDefinitionBuilder.SEPARATOR, codes);
    }

    /// <summary>
    /// Matches when every segment is equal (ignoring case) or a wildcard on either side; a
    /// missing segment matches only a missing or wildcard one.
    /// </summary>
    public bool IsMatch(IBusPartitionDefinition compare)
    {
        if (compare == null)
        {
            return false;
        }

        var own = Segments;
        var other = new ICode[] { compare.Staging, compare.Sport, compare.Discipline, compare.Custom1, compare.Custom2, compare.Custom3 };
        for (int i = 0; i < own.Length; i++)
        {
            if (own[i]?.IsWildcard == true || other[i]?.IsWildcard == true)
            {
                continue;
            }

            if (!string.Equals(own[i]?.Code ?? string.Empty, other[i]?.Code ?? string.Empty, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
        }

        return true;
    }

    public override string ToString() => GetBusPartitionDefinitionString();
}

/// <summary>
/// Builds bus partitions and parses them from "staging/sport/discipline[/custom1[/custom2[/custom3]]]".
/// </summary>
public class BusPartitionDefinitionBuilder : IBusPartitionDefinitionBuilder
{
    public const string SEPARATOR = "/";

    private sealed class CustomCode : CodeSegment
    {
        public CustomCode(string code) : base(code) { }
    }

    public string Separator => SEPARATOR;

    public IBusPartitionDefinition CreateBusPartitionDefinition(IStaging environment, ISport sport, IDiscipline discipline, ICode custom1 = default, ICode custom2 = default, ICode custom3 = default)
    {
        return new BusPartitionDefinition(environment, sport, discipline, custom1, custom2, custom3);
    }

    /// <summary>
    /// Needs at least staging, sport and discipline and at most six segments.
    /// </summary>
    public IBusPartitionDefinition Parse(string busPartitionDefinitionString)
    {
        if (string.IsNullOrWhiteSpace(busPartitionDefinitionString))
        {
            throw new ArgumentException("A bus partition definition must not be empty.", nameof(busPartitionDefinitionString));
        }

        var parts = busPartitionDefinitionString.Split(new[] { SEPARATOR }, StringSplitOptions.None);
        if (parts.Length < 3 || parts.Length > 6)
        {
            throw new ArgumentException($"Bus partition definition '{busPartitionDefinitionString}' must have 3 to 6 segments separated by '{SEPARATOR}'.", nameof(busPartitionDefinitionString));
        }

        ICode Custom(int index) => parts.Length > index && parts[index].Length > 0 ? new CustomCode(parts[index]) : null;

        return new BusPartitionDefinition(
            Models.Staging.Parse(parts[0]),
            Sport.Parse(parts[1]),
            Discipline.Parse(parts[2]),
            Custom(3),
            Custom(4),
            Custom(5));
    }
}
