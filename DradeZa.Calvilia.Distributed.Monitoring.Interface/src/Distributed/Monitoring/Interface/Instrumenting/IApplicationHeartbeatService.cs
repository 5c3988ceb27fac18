/*
 * Declares starting and stopping of an application heartbeat service.
 */
namespace DradeZa.Calvilia.Distributed.Monitoring.Interface.Instrumenting
{
	public interface IApplicationHeartbeatService
	{
		void Start();
		void Stop();
	}
}
