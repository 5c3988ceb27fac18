/*
 * Scoring request pairing an element index with a TimeSpan time code.
 */
using System;

namespace ServiceContracts.TechnicalPanel
{
    public class ElementTimeCodeRequest : ScoringDoneRequest
    {
        public int Index { get; set; }
        public TimeSpan TimeCode { get; set; }
    }
}
