using ServiceContracts.Odf.Models;
using ServiceContracts.Settings;

namespace ServiceContracts.Odf
{
    /// <summary>
    /// Requests creation of a category level ODF message for one category.
    /// </summary>
    public class CreateCategoryOdfRequest
    {
        /// <summary>
        /// Identifier of the category
        /// </summary>
        public Identifier CategoryIdentifier { get; set; }

        /// <summary>
        /// Indicates in post service env scenario if Services will request last Results
        /// </summary>
        public bool IsPostSegment { get; set; }

        /// <summary>
        /// type of odf creation category message (osoc, osop, osor)
        /// </summary>
        public OdfTableCategory MessageType { get; set; }
    }
}
