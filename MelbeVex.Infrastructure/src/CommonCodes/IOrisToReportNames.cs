/*
 * Maps ORIS codes to report names, optionally for multi-sport, and gives a replacement character
 * for each print table and segment.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using ServiceContracts.Print;

namespace MelbeVex.Infrastructure.CommonCodes;

public interface IOrisToReportNames
{
    string GetReplacementChar(string orisCode, PrintTable printTable, Segment segment);

    string GetReportNameFrom(string orisCode, bool isMultiSport = false);
}
