/*
 * Gets and saves the coaches of a competitor; saving returns a plain Response.
 */
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.Coaches
{
    public interface ICoachesService
    {
        GetCoachesResponse GetCoaches(GetCoachesRequest request);

        Response SaveCoaches(SaveCoachesRequest request);
    }
}
