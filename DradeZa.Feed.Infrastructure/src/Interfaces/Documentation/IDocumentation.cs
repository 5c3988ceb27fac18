/*
 * Contract for types that return their documentation as a sequence of strings.
 */
using System.Collections.Generic;

namespace DradeZa.Feed.Infrastructure.Interfaces.Documentation
{
    public interface IDocumentation
    {
        IEnumerable<string> GetDocumentation();
    }
}
