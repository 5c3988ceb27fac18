/*
 * Creates a RhythmWrapper for a RhythmDto, with Dispose for wrappers that Create handed out.
 */
using ServiceContracts.Athletes.PerformanceDetails;

namespace MelbeVex.Ui.People.ViewModels
{
    public interface IRhythmWrapperFactory
    {
        RhythmWrapper Create(RhythmDto rhythm);
        void Dispose(RhythmWrapper wrapper);
    }
}
