/*
 * Export targets with explicit values 0 to 10, so reordering the members does not change their
 * numbers.
 */
namespace MelbeVex.Infrastructure.Common
{
    public enum ExportType
    {
        PDF = 0,
        CSV = 1,
        TextFile = 2,
        OAC = 3,
        ODF = 4,
        TLO = 5,
        OacBias = 6,
        SLF = 7,
        ExpertLog = 8,
        AccredAndResults = 9,
        AutomaticExport = 10,
    }
}
