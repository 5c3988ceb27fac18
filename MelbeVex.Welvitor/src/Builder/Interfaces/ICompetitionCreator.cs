using System.Collections;

namespace MelbeVex.Welvitor.Builder.Interfaces
{
    /// <summary>
    /// Builds messages at competition level, not tied to a single segment.
    /// </summary>
    public interface ICompetitionCreator
    {
        /// <summary>
        /// Returns a collection of WelvitorModels.
        /// </summary>
        /// <returns></returns>
        IList CreateMessage();
    }
}
