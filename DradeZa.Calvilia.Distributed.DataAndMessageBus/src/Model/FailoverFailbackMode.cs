using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
	/// <summary>
	/// Applicable if the given service quality contract contains at least 2 bus network managers (renlarex domain participants)
	/// </summary>
	public enum FailoverFailbackMode
	{
		/// <summary>
		/// Undefined is -1 so that the default value 0 means automatic failover with automatic
		/// failback.
		/// </summary>
		Undefined = -1,
		AutomaticFailoverAutomaticFailback = 0,
		AutomaticFailoverManualFailback = 1,
		ManualFailoverManualFailback = 2,
		FailoverOnStartup = 3,
		ActiveStandBy = 4,
	}
}
