namespace DradeZa.Feed.Infrastructure.Models.InjectorStamps
{
    /// <summary>
    /// Holds the end timestamp that represents the end of the segment.
    /// see: DDSDataContract/TimeCode.cs
    /// </summary>
    internal class TimeBaseStamp
    {
        /// <summary>
        /// Seconds or milliseconds are not fixed by this code; consumers must agree on the unit.
        /// </summary>
        public long TimeStampUTC { get; set; }		            // Time in Unix timestamp format is UTC

        public bool IsValid { get; set; }
    }
}
