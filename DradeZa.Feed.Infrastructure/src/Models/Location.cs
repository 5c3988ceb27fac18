/*
 * Location code value built only through Parse, since the constructor is private.
 */
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
namespace DradeZa.Feed.Infrastructure.Models;

public class Location : CodeSegment, ILocation
{
    private Location(string locationCode) : base(locationCode) { }

    public static Location Parse(string locationCode) => new Location(locationCode);

    /// <summary>
    /// Each access builds a new instance from a null code.
    /// </summary>
    [Obsolete]
    public static Location Empty => new Location(null);
}
