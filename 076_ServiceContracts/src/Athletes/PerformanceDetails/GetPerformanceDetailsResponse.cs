using System.Collections.Generic;

namespace ServiceContracts.Athletes.PerformanceDetails
{
    /// <summary>
    /// Returns everything the save request holds, so the result can be edited and sent back.
    /// </summary>
    public class GetPerformanceDetailsResponse : SavePerformanceDetailsRequest
    {
        /// <summary>
        /// Hides the inherited lists with members of the same name and type.
        /// </summary>
        public IList<PlannedElement> PlannedElementsFree { get; set; }
        public IList<PlannedElement> PlannedElementsShort { get; set; }
    }
}
