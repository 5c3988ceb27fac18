/*
 * Exposes a settable reference to a flexible segment data view model and holds no other state or
 * behaviour.
 */
#pragma warning disable 1591

namespace MelbeVex.Ui.Competition.ViewModels.Competition.Segments
{
    public class FlexibleSegmentGlobalActionsViewModel
    {
        public IFlexibleSegmentDataViewModel FlexibleSegmentDataViewModel { get; set; }
    }
}
