/*
 * Windsor typed factory that creates a ClockWrapper for a clock type; Dispose hands one back for
 * release.
 */
using Castle.MicroKernel;
using Castle.Windsor;

namespace MelbeVex.Ui.RunSegment
{
    public interface IClockWrapperFactory
    {
        #region Functions

        ClockWrapper Create(ServiceContracts.RunPerformance.ClockType type);

        void Dispose(ClockWrapper clockWrapper);

        #endregion
    }
}
