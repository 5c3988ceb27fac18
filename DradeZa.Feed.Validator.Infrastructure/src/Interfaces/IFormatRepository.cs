/*
 * Defines lookup of format types by key and of regex aliases, each alias carrying its type, tags,
 * name and pattern text.
 */
using System.Collections.Generic;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface IFormatRepository
    {
        IReadOnlyDictionary<string, string> Types { get; }
        IReadOnlyList<IRegexInfo> GetAllAliases();
        string GetRegexAlias(string aliasName);
    }

    public interface IRegexInfo
    {
        string Type { get; }
        string[] Tags { get; }
        string Alias { get; }
        string Regex { get; }
    }
}
