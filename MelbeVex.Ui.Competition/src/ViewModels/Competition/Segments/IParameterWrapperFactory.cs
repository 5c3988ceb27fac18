namespace MelbeVex.Ui.Competition.ViewModels.Competition.Segments
{
    using Castle.Windsor;
    using ServiceContracts.Events;
    using ServiceContracts.Events.Segments;
    using ServiceContracts.Events.Segments.Parameter;

    /// <summary>   Interface for parameter wrapper factory. </summary>
    public interface IParameterWrapperFactory
    {
        /// <summary>   Creates a new ParameterWrapper. </summary>
        ///
        /// <param name="competitionDto">       The competition dto. </param>
        /// <param name="segmentParameterDto">  The segment parameter dto. </param>
        /// <param name="segmentDetailDto">     The segment detail dto. </param>
        ///
        /// <returns>   The new ParameterWrapper. </returns>
        ParameterWrapper Create(CompetitionDto competitionDto, SegmentParameterDto segmentParameterDto, SegmentDetailDto segmentDetailDto);

        /// <summary>   Releases the given wrapper. </summary>
        ///
        /// <param name="wrapper">  The wrapper. </param>
        void Dispose(ParameterWrapper wrapper);
    }
}
