namespace MelbeVex.Ui.Competition.ViewModels.Schedule
{
    using Castle.Windsor;

    /// <summary>   Interface for segment schedule wrapper factory. </summary>
    public interface ISegmentScheduleWrapperFactory
    {
        /// <summary>   Creates a new SegmentScheduleWrapper. </summary>
        ///
        /// <returns>   The new SegmentScheduleWrapper. </returns>
        SegmentScheduleWrapper Create();

        /// <summary>   Releases the given wrapper. </summary>
        ///
        /// <param name="wrapper">  The wrapper. </param>
        void Dispose(SegmentScheduleWrapper wrapper);
    }
}
