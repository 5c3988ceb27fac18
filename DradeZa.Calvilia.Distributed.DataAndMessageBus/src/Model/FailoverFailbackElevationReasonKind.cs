using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace DradeZa.Calvilia.Distributed.DataAndMessageBus.Model
{
	/// <summary>
	/// Failover mode is applicable if failback mode is manual
	/// </summary>
	public enum FailoverFailbackElevationReasonKind
	{
		/// <summary>
		/// Values are single bits, so several reasons could be combined into one value.
		/// </summary>
		Undefined = 0,
		Failover = 0x1,
		Takeover = 0x2,
		ManualTakeover = 0x4,
	}
}
