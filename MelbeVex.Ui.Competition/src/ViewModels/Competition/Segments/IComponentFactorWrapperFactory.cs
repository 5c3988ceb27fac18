using ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.Competition.ViewModels.Competition.Segments
{
    /// <summary>
    /// Wrapper of the ComponentFactor factory
    /// </summary>
    public interface IComponentFactorWrapperFactory
    {
        /// <summary>
        /// Create the wrapper of the component factor
        /// </summary>
        /// <param name="componentFactor">component factor</param>
        /// <returns>Wrapper of the component factor</returns>
        ComponentFactorWrapper Create(ComponentFactorDto componentFactor);
        /// <summary>
        /// Dispose the wrapper of the component factor
        /// </summary>
        /// <param name="wrapper">wrapper of the component factor</param>
        void Dispose(ComponentFactorWrapper wrapper);
    }
}
