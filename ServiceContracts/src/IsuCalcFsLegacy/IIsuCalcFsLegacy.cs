/*
 * Imports data from an ImportFromXmlRequest and returns a plain Response.
 */
using ServiceContracts.Athletes;

namespace ServiceContracts.IsuCalcFsLegacy
{
    public interface IIsuCalcFsLegacy
    {
        Response ImportFromIsuCalcFs(ImportFromXmlRequest request);
    }
}
