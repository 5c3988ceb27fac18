using System.Collections.Generic;

namespace ServiceContracts.Athletes.PerformanceDetails
{
    /// <summary>
    /// Returns everything the save request holds, so the result can be edited and sent back.
    /// </summary>
    public class GetPerformanceDetailsResponse : SavePerformanceDetailsRequest
    {
        /// <summary>
        /// Redeclares the inherited lists with members of the same name and type, backed by the inherited storage.
        /// </summary>
        public new IList<PlannedElement> PlannedElementsFree { get { return base.PlannedElementsFree; } set { base.PlannedElementsFree = value; } }
        public new IList<PlannedElement> PlannedElementsShort { get { return base.PlannedElementsShort; } set { base.PlannedElementsShort = value; } }
    }
}
