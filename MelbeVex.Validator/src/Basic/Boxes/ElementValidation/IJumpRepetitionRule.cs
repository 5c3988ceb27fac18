using System.Collections.Generic;
using System.Linq;

namespace MelbeVex.Validator.Basic.Boxes.ElementValidation
{
    /// <summary>
    /// Jump repetition rule
    /// </summary>
    public interface IJumpRepetitionRule
    {
        /// <summary>
        /// Element level
        /// </summary>
        ElementLevel ElementLevel { get; set; }
        /// <summary>
        /// Condition list
        /// </summary>
        IList<string> Condition { get; set; }
        /// <summary>
        /// Flagged element level
        /// </summary>
        ElementLevel[] FlagElementLevel { get; set; }
        /// <summary>
        /// Flagged start from, where flag details begin
        /// </summary>
        int[] FlagStartFrom { get; set; }
        /// <summary>
        /// Maximum allowable count
        /// </summary>
        int MaxCount { get; set; }
        /// <summary>
        /// Revolution count
        /// </summary>
        int[] RevolutionCount { get; set; }
    }
}
