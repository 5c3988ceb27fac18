/*
 * Typed factory producing the pre-segment, run-segment and post-segment navigation items; its void
 * Dispose takes a NavigationViewModel back so the container can release it.
 */
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.RunSegment.ViewModels.Navigation;

namespace MelbeVex.Ui.RunSegment.Navigation
{
    public interface IRunSegmentNavigationViewModelFactory
    {
        #region public methods

        PostSegmentNavigationViewModel CreatePostSegmentItem();
        PreSegmentNavigationViewModel CreatePreSegmentItem();
        RunSegmentNavigationViewModel CreateRunSegmentItem();
        void Dispose(NavigationViewModel item);

        #endregion
    }
}
