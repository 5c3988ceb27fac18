namespace ServiceContracts.Events.Segments
{
    /// <summary>
    /// Segment details plus its competition and judge counts.
    /// </summary>
    public class GetSegmentDetailsResponse : Response
    {
        /// <summary>
        /// Cut down to minimum.
        /// </summary>
        /// <value>
        /// The competition.
        /// </value>
        public CompetitionDto Competition { get; set; }

        public int MaxNumberOfJudges { get; set; }

        /// <summary>
        /// Kept next to MaxNumberOfJudges so the current count can be compared with the limit.
        /// </summary>
        public int CurrentNumberOfJudges { get; set; }

        public SegmentDetailDto SegmentDetail { get; set; }
    }
}
