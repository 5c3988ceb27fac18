/*
 * Contract for unpacking a competition zip into a name-to-text map.
 */
using System.Collections.Generic;

namespace MelbeVex.SkatingArchive.Extract
{
    public interface IExtractZip
    {
        Dictionary<string, string> ExtractFromZip(string zipFileName, string competitionCode);
    }
}
