/*
 * Converts club lists to XML text and parses XML back into clubs.
 */
using ServiceContracts.Settings;

namespace MelbeVex.Infrastructure.Common
{
    public interface IClubImExporter
    {
        string Export(IEnumerable<ClubDto> clubs);
        IEnumerable<ClubDto> Import(string xml);
    }
}
