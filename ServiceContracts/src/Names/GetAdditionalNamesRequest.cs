using ServiceContracts.Athletes;

namespace ServiceContracts.Names
{
    /// <summary>
    /// Reads additional names; Identifier is interpreted according to CompetitorType.
    /// </summary>
    public class GetAdditionalNamesRequest
    {
        /// <summary>
        /// should be the person, team or pair depend of competitorType
        /// </summary>
        public CompetitorType CompetitorType { get; set; }

        /// <summary>
        /// should be the person, team or pair depend of competitorType
        /// </summary>
        public int Identifier { get; set; }
    }
}
