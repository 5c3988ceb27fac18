using MelbeVex.Ui.Competition.ViewModels.Official;
using ServiceContracts.Events.Officials;

namespace MelbeVex.Ui.Competition
{
    /// <summary>
    /// Wrapper of the segment's official factory
    /// </summary>
    public interface ISegmentOfficialWrapperFactory
    {
        /// <summary>
        /// Create the wrapper of the segment's official
        /// </summary>
        /// <param name="type">The type of official</param>
        /// <param name="officialIndex">Judge index</param>
        /// <returns>Wrapper of the segment's official</returns>
        SegmentOfficialWrapper Create(SegmentOfficialType type, int? officialIndex = null);

        /// <summary>
        /// Dispose the wrapper of the segment's official 
        /// </summary>
        /// <param name="official">wrapper of the segment's official</param>
        void Dispose(SegmentOfficialWrapper official);
    }
}
