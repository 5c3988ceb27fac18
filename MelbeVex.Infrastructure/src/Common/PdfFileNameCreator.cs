/*
 * Builds PDF file names from a result system code and a report name, and optionally a version and
 * correction; for example "ABC", "Results", 2, 1 gives "ABC_Results_2.1.pdf".
 */
using System.IO;
using System.Linq;

namespace MelbeVex.Infrastructure.Common
{
    public class PdfFileNameCreator : IPdfFileNameCreator
    {
        public string GenerateFilename(string resultSystemCode, string reportName)
        {
            return RemoveIllegalFileNameChars(resultSystemCode + "_" + reportName) + ".pdf";
        }

        public string GenerateFilename(string resultSystemCode, string reportName, int version, int correction)
        {
            return RemoveIllegalFileNameChars($"{resultSystemCode}_{reportName}_{version}.{correction}") + ".pdf";
        }

        private static string RemoveIllegalFileNameChars(string input)
        {
            var invalidFileNameChars = Path.GetInvalidFileNameChars();
            // Invalid characters are removed rather than replaced, so "A/B" becomes "AB"; the
            // invalid set depends on the platform's Path rules.
            return new string(input.Where(c => !invalidFileNameChars.Contains(c)).ToArray());
        }
    }
}
