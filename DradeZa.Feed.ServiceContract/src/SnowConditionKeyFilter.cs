/*
 * Maps a SnowCondition to a filter holding just SnowIceConditionId and back, with each implicit
 * operator forwarding to the matching constructor or to ToTransport.
 */
namespace DradeZa.Feed.ServiceContract
{
	public class SnowConditionKeyFilter: DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<SnowCondition>
	{
		#region Public Properties

		[Omg.Types.Key()]
		[Omg.Types.Bound(20)]
		public string SnowIceConditionId { get; set; } = string.Empty;

		#endregion Public Properties

		#region Constructor

		public SnowConditionKeyFilter()
		{
		}

		public SnowConditionKeyFilter(SnowCondition transport)
		{
			SnowIceConditionId = transport.SnowIceConditionId;
		}

		#endregion Constructor

		#region Public Methods and Operators

		/// <summary>
		/// The returned SnowCondition is a fresh instance, and only SnowIceConditionId is set, so
		/// any other member keeps the value its parameterless constructor leaves.
		/// </summary>
		public SnowCondition ToTransport()
		{
			SnowCondition transport = new SnowCondition();
			transport.SnowIceConditionId = SnowIceConditionId;
			return transport;
		}

		#endregion Public Methods and Operators
		
		#region Public Static Operators

		public static implicit operator SnowCondition(SnowConditionKeyFilter filter)
		{
			return filter.ToTransport();
		}

		public static implicit operator SnowConditionKeyFilter(SnowCondition transport)
		{
			return new SnowConditionKeyFilter(transport);
		}

		#endregion Public Static Operators
	}
}
