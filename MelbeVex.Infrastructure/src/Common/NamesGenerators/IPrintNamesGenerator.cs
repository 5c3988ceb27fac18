/*
 * Extends the names generator with a query that reports whether Olympic names mode applies.
 */
namespace MelbeVex.Infrastructure.Common.NamesGenerators;

public interface IPrintNamesGenerator : INamesGenerator
{
    bool OlympicNamesMode();
}
