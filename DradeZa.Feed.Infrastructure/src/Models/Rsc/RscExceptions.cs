using System.Collections.Generic;

namespace DradeZa.Feed.Infrastructure.Models.Rsc;

/// <summary>
/// The RSC mapping exceptions file: fixed parent ids per RSC code and corrected event unit groups
/// per RSC code. Either section may be missing.
/// </summary>
public class RscExceptions
{
    public Dictionary<string, string> RelationExceptions { get; set; }

    public Dictionary<string, string> EventUnitGroupException { get; set; }
}
