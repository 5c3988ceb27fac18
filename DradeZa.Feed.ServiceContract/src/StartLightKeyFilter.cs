/*
 * Identifies a StartLight by the pair TournamentNodeId and ParticipantId, converting a StartLight
 * into this two-key filter and back. The implicit operators let code pass either type where the
 * other is expected by calling the constructor or ToTransport.
 */
namespace DradeZa.Feed.ServiceContract
{
	public class StartLightKeyFilter: DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<StartLight>
	{
		#region Public Properties

		[Omg.Types.Key()]
		[Omg.Types.Bound(80)]
		public string TournamentNodeId { get; set; } = string.Empty;
		[Omg.Types.Key()]
		[Omg.Types.Bound(40)]
		public string ParticipantId { get; set; } = string.Empty;

		#endregion Public Properties

		#region Constructor

		public StartLightKeyFilter()
		{
		}

		public StartLightKeyFilter(StartLight transport)
		{
			TournamentNodeId = transport.TournamentNodeId;
			ParticipantId = transport.ParticipantId;
		}

		#endregion Constructor

		#region Public Methods and Operators

		/// <summary>
		/// Builds a new StartLight on each call, so two calls return distinct objects with equal
		/// keys, and edits to one affect neither the filter nor the other.
		/// </summary>
		public StartLight ToTransport()
		{
			StartLight transport = new StartLight();
			transport.TournamentNodeId = TournamentNodeId;
			transport.ParticipantId = ParticipantId;
			return transport;
		}

		#endregion Public Methods and Operators
		
		#region Public Static Operators

		public static implicit operator StartLight(StartLightKeyFilter filter)
		{
			return filter.ToTransport();
		}

		public static implicit operator StartLightKeyFilter(StartLight transport)
		{
			return new StartLightKeyFilter(transport);
		}

		#endregion Public Static Operators
	}
}
