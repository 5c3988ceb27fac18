/*
 * Reads group choices and planned elements for a competitor, and saves them.
 */
using ServiceContracts.Athletes.PerformanceDetails;
using ServiceContracts.Settings;

namespace ServiceContracts.Athletes.PerformanceDetails
{
    public interface IPlannedElements
    {
        GetElementGroupsResponse GetGroups(GetElementGroupsRequest request);

        GetPerformanceDetailsResponse GetPlannedElements(GetPerformanceDetailsRequest request);

        /// <summary>
        /// Saving returns the same response type as reading, not a plain Response.
        /// </summary>
        GetPerformanceDetailsResponse SavePlannedElements(SavePerformanceDetailsRequest request);
    }
}
