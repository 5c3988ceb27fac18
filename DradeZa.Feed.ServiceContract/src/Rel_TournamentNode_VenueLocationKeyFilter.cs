/*
 * Carries the pair of key strings that identify a Rel_TournamentNode_VenueLocation and converts
 * both ways between that pair and the transport type. Each direction allocates a new object and
 * copies TournamentNodeId and VenueLocationId, with the implicit operators delegating to the
 * constructor and to ToTransport.
 */
namespace DradeZa.Feed.ServiceContract
{
	public class Rel_TournamentNode_VenueLocationKeyFilter: DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<Rel_TournamentNode_VenueLocation>
	{
		#region Public Properties

		[Omg.Types.Key()]
		[Omg.Types.Bound(80)]
		public string TournamentNodeId { get; set; } = string.Empty;
		[Omg.Types.Key()]
		[Omg.Types.Bound(40)]
		public string VenueLocationId { get; set; } = string.Empty;

		#endregion Public Properties

		#region Constructor

		public Rel_TournamentNode_VenueLocationKeyFilter()
		{
		}

		public Rel_TournamentNode_VenueLocationKeyFilter(Rel_TournamentNode_VenueLocation transport)
		{
			TournamentNodeId = transport.TournamentNodeId;
			VenueLocationId = transport.VenueLocationId;
		}

		#endregion Constructor

		#region Public Methods and Operators

		public Rel_TournamentNode_VenueLocation ToTransport()
		{
			Rel_TournamentNode_VenueLocation transport = new Rel_TournamentNode_VenueLocation();
			transport.TournamentNodeId = TournamentNodeId;
			transport.VenueLocationId = VenueLocationId;
			return transport;
		}

		#endregion Public Methods and Operators
		
		#region Public Static Operators

		/// <summary>
		/// A round trip from transport to filter and back yields a new transport whose two keys
		/// match the original and whose other members are not carried over.
		/// </summary>
		public static implicit operator Rel_TournamentNode_VenueLocation(Rel_TournamentNode_VenueLocationKeyFilter filter)
		{
			return filter.ToTransport();
		}

		public static implicit operator Rel_TournamentNode_VenueLocationKeyFilter(Rel_TournamentNode_VenueLocation transport)
		{
			return new Rel_TournamentNode_VenueLocationKeyFilter(transport);
		}

		#endregion Public Static Operators
	}
}
