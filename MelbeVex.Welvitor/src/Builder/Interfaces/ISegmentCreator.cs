using System.Collections;

namespace MelbeVex.Welvitor.Builder.Interfaces
{
    /// <summary>
    /// Builds messages for the segment the implementation was created with.
    /// </summary>
    public interface ISegmentCreator
    {
        /// <summary>
        /// Returns a collection of WelvitorModels.
        /// </summary>
        /// <returns></returns>
        IList CreateMessage();
    }
}
