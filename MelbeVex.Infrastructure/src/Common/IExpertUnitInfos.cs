/*
 * Sets unit infos and reports the outcome as a Response.
 */
using ServiceContracts;

namespace MelbeVex.Infrastructure.Common
{
    public interface IExpertUnitInfos
    {
        Response SetUnitInfos();
    }
}
