/*
 * A queue entry that pairs a message text with its running number.
 */
namespace MelbeVex.Hovtp.Server
{
	public class SendingQueueItem
	{
		public string Message { get; set; }

		public long No { get; set; }
	}
}
