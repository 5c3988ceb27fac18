/*
 * Plugs the expert judge controls into the host's Prism regions. The module loads only after
 * RunSegmentModule. Initialize registers ExpertLabel and JudgeOnOffView for the warmup, compact
 * warmup and ice resurfacing regions. It registers JudgeOnOffView alone for the live segment
 * regions. Regions fill themselves with these views when they are created, so nothing here builds
 * a view directly.
 */
using Prism.Modularity;
using Prism.Regions;
using MelbeVex.Ui.Expert.Views;

namespace MelbeVex.Ui.Expert
{
    [Module(ModuleName = "ExpertModule")]
    [ModuleDependency("RunSegmentModule")]
    public class ExpertModule : IModule
    {
        /// <summary>
        /// The region manager is injected and kept only for the registrations in Initialize.
        /// </summary>
        private readonly IRegionManager _regionManager;

        public ExpertModule(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        public void Initialize()
        {
            // Warmup Group:
            _regionManager.RegisterViewWithRegion("WarmupGroupExpertControlsRegion", typeof(ExpertLabel));

            // When one region gets several registrations, it receives each view, so the label and
            // the on/off control sit together.
            _regionManager.RegisterViewWithRegion("WarmupGroupExpertControlsRegion", typeof(JudgeOnOffView));
            _regionManager.RegisterViewWithRegion("WarmupGroupCompactExpertControlsRegion", typeof(ExpertLabel));
            _regionManager.RegisterViewWithRegion("WarmupGroupCompactExpertControlsRegion", typeof(JudgeOnOffView));

            // Resurfacing
            _regionManager.RegisterViewWithRegion("IceResurfacingExpertControls", typeof(ExpertLabel));       
            _regionManager.RegisterViewWithRegion("IceResurfacingExpertControls", typeof(JudgeOnOffView));

            // Segment LIVE
            _regionManager.RegisterViewWithRegion("PostSegmentAdditionalControlRegion", typeof(JudgeOnOffView));
            _regionManager.RegisterViewWithRegion("PreSegmentJudgesAdditionalRegion", typeof(JudgeOnOffView));
            _regionManager.RegisterViewWithRegion("ControlAdditionalRegion", typeof(JudgeOnOffView));
        }
    }
}
