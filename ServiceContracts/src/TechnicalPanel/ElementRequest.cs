/*
 * Scoring request giving an element index, its name and a TimeSpan time code.
 */
using System;

namespace ServiceContracts.TechnicalPanel
{
    public class ElementRequest : ScoringDoneRequest
    {
        public int Index { get; set; }
        public string ElementName { get; set; }
        public TimeSpan TimeCode { get; set; }
    }
}
