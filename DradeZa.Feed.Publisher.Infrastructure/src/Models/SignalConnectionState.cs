namespace DradeZa.Feed.Publisher.Infrastructure.Models
{
	/// <summary>
	/// The signal connection state.
	/// </summary>
	/// <remarks>
	/// Not all connected-states can be detected because most common hardware does not provide the capability.
	/// Therefore, it cannot be determined whether a connected source produces different timecode values than another connected source.
	/// </remarks>
	public enum SignalConnectionState
	{
		/// <summary>
		/// The timecode source is in an unknown state. Synchronization is <i>not</i> guaranteed.
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// The timecode source is disconnected. Synchronization is <i>not</i> guaranteed.
		/// </summary>
		Disconnected = 1,
		/// <summary>
		/// The timecode source is properly connected. Identical synchronization is guaranteed.
		/// </summary>
		Connected = 2,
		/// <summary>
		/// The timecode source is in an error state. Synchronization is <i>not</i> guaranteed.
		/// </summary>
		Error = 3
	}
}
