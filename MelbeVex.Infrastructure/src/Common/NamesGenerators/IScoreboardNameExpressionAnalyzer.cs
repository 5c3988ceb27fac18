/*
 * Formats a name from a format string, family name, first name and nation, and reports through an
 * out flag whether it truncated the result.
 */
namespace MelbeVex.Infrastructure.Common.NamesGenerators;

public interface IScoreboardNameExpressionAnalyzer
{
    string CalcExp_FormatName(string aFmt, string familyName, string firstName, string nation, out bool isTruncated);
}
