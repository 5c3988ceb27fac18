/*
 * Static helpers that create a network capture for a domain participant writing to the given file,
 * start it, and later stop it. The caller keeps the returned capture to pass back to Stop.
 */
namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Handler
{
	using Renlarex.Dds.Domain;
	using Renlarex.Utility;

	internal class NetworkCaptureHandler
	{
		public static NetworkCaptureHandler Instance { get; } = new NetworkCaptureHandler();

		public static void Enable()
		{
		}

		public static NetworkCapture Start(DomainParticipant participant, string fileName)
		{
			var networkCapture = new NetworkCapture(participant, fileName);
			networkCapture.Start();
			return networkCapture;
		}

		public static void Stop(NetworkCapture networkCapture)
		{
			networkCapture.Stop();
		}

		public static void Disable()
		{
		}
	}
}
