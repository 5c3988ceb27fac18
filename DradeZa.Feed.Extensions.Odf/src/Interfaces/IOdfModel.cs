/*
 * Contract for a deserialized ODF document exposing its read-only body and version parts.
 */
namespace DradeZa.Feed.Extensions.Odf.Interfaces
{
    public interface IOdfModel
    {
        IBodyType Body { get; }
        IVersion Version { get; }
    }
}
