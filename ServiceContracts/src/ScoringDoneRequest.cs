namespace ServiceContracts
{
    /// <summary>
    /// Request of the scoring inputs. CheckScoringDone is on unless the caller turns it off, so a
    /// performance whose scoring is done refuses further input; the correction screens send false.
    /// </summary>
    public class ScoringDoneRequest : Request
    {
        public bool CheckScoringDone { get; set; } = true;
    }
}
