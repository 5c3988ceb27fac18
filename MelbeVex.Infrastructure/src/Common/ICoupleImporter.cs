/*
 * Imports couples from XML text together with the supplied import information.
 */
using ServiceContracts.Athletes;

namespace MelbeVex.Infrastructure.Common
{
    public interface ICoupleImporter
    {
        void Import(string xml, ImportInformation importInformation);
    }
}
