/*
 * Exposes read-only lists of codes keyed by type name.
 */
using System.Collections.Generic;

namespace DradeZa.Feed.Validator.Infrastructure.Interfaces
{
    public interface IDtCodesRepository
    {
        IReadOnlyDictionary<string, IReadOnlyList<string>> CodesByType { get; }
    }
}
