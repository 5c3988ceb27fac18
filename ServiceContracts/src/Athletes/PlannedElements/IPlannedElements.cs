using ServiceContracts.Athletes.PerformanceDetails;

namespace ServiceContracts.Athletes.PlannedElements
{
    /// <summary>
    /// interface for saving and loading athlete planned elements
    /// </summary>
    public interface IPlannedElements
    {
        /// <summary>
        /// gets the list of athletes planned skills used by live scoring.
        /// </summary>
        /// <param name="request"></param>
        /// <returns>a list of all athletes planned skills</returns>
        GetPerformanceDetailsResponse GetPlannedElements(GetPerformanceDetailsRequest request);

        /// <summary>
        /// saves the athletes planned elements with their planned jumps.
        /// </summary>
        /// <param name="request"></param>
        /// <returns>the saved athletes details</returns>
        GetPerformanceDetailsResponse SavePlannedElements(SavePerformanceDetailsRequest request);
    }
}
