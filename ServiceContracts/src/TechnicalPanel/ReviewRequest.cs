/*
 * Request pairing an element index with a review status from live scores.
 */
using ServiceContracts.Publisher.LiveScores;

namespace ServiceContracts.TechnicalPanel
{
    public class ReviewRequest : Request
    {
        public int ElementIndex { get; set; }
        public ReviewStatus ReviewStatus { get; set; }

    }
}
