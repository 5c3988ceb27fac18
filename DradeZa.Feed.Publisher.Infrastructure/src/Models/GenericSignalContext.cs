/*
 * Mutable carrier pairing a signal value with its connection state.
 */
namespace DradeZa.Feed.Publisher.Infrastructure.Models
{
	public class GenericSignalContext<T>
	{
		public T Data { get; set; }
		public SignalConnectionState ConnectionState { get; set; }
	}
}
