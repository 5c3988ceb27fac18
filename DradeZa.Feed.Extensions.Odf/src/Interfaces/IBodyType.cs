/*
 * Contract for a parsed ODF body exposing a settable document subtype string.
 */
namespace DradeZa.Feed.Extensions.Odf.Interfaces
{
    public interface IBodyType
    {
        string DocumentSubType { get; set; }
    }
}
