using ServiceContracts.Athletes;
using System.Collections.Generic;

namespace ServiceContracts.Names
{
    /// <summary>
    /// Saves additional names; Identifier is interpreted according to CompetitorType.
    /// </summary>
    public class SaveAdditionalNamesRequest
    {
        /// <summary>
        /// should be the person, team or pair depend of competitorType
        /// </summary>
        public CompetitorType CompetitorType { get; set; }

        /// <summary>
        /// should be the person, team or pair depend of competitorType
        /// </summary>
        public int Identifier { get; set; }

        public IList<SaveNameEntry> Names { get; set; }
    }
}
