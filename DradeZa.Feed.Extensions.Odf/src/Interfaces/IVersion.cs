/*
 * Version contract exposing string hash values keyed by string in a read-only dictionary.
 */
using System.Collections.ObjectModel;

namespace DradeZa.Feed.Extensions.Odf.Interfaces
{
    public interface IVersion
    {
        ReadOnlyDictionary<string, string> Hashes { get; }
    }
}
