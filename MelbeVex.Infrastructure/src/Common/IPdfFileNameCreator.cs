/*
 * Builds PDF file names from a result system code and report name, with an overload that adds int
 * version and correction numbers.
 */
namespace MelbeVex.Infrastructure.Common;

public interface IPdfFileNameCreator
{
	string GenerateFilename(string resultSystemCode, string reportName);
	string GenerateFilename(string resultSystemCode, string reportName, int version, int correction);
}
