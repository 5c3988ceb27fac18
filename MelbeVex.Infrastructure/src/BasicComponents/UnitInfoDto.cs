namespace MelbeVex.Infrastructure.BasicComponents
{
    /// <summary>
    /// Info about an element at the time the result is calculated (changes by the expert after a recording)
    /// </summary>
    public class UnitInfoDto
    {
        /// <summary>
        /// FallIn and the recording times are only values captured when the result was calculated.
        /// Later changes by the expert are not reflected here.
        /// </summary>
        public TimeSpan? ExecutionTime { get; set; }
        public int FallIn { get; set; }
        public virtual bool HasChanged { get; set; }
        public virtual bool HasChangedJudgeIceDance { get; set; }
        public bool IsNoValue { get; set; }
        public bool IsSecondHalf { get; set; }
        public virtual TimeSpan? StartRecording { get; set; }
        public virtual TimeSpan? StopRecording { get; set; }
        /// <summary>
        /// String properties default to empty, never null.
        /// </summary>
        public string ElementName { get; set; } = string.Empty;
        public string Info { get; set; } = string.Empty;
        public string Info1 { get; set; } = string.Empty;
    }
}
