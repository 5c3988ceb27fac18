namespace DradeZa.Feed.Infrastructure.Models.InjectorStamps
{
	/// <summary>
	/// Correlation data tying samples to one vendor's video time code segment.
	/// </summary>
	internal class TimeCodeStamp
	{
		public string VendorKey { get; set; }			        // Every vendor has a unique key
		public string VendorTimeCode { get; set; }              // Time code ("segment ID") to which the samples correlate. 
		public long CreationTimeUTC { get; set; }	            // Time in Unix timestamp format is UTC, optional
		/// <summary>
		/// Needed to convert between frame counts and time.
		/// </summary>
		public uint FrameRate { get; set; }		                //FPS rate -> requiered for recalculation
		public uint Resolution { get; set; }		            // Video Resolution 
		public int TimeCodeSegmentCount { get; set; }           // MaxCount equals number of critical matches

        /// <summary>
        /// Set by the producer; no field is checked here.
        /// </summary>
        public bool IsValid { get; set; }
    }
}
