/*
 * Holds the two key strings of a Rel_TournamentNode_TournamentNode and converts between the two
 * types. The transport constructor and the implicit conversion from a transport copy
 * TournamentNodeId and ParentTournamentNodeId in. ToTransport and the opposite implicit conversion
 * build a new transport carrying only those two values.
 */
namespace DradeZa.Feed.ServiceContract
{
	public class Rel_TournamentNode_TournamentNodeKeyFilter: DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<Rel_TournamentNode_TournamentNode>
	{
		#region Public Properties

		/// <summary>
		/// Both properties start as empty strings, so a filter built with the parameterless
		/// constructor holds two empty keys rather than nulls.
		/// </summary>
		[Omg.Types.Key()]
		[Omg.Types.Bound(80)]
		public string TournamentNodeId { get; set; } = string.Empty;
		[Omg.Types.Key()]
		[Omg.Types.Bound(80)]
		public string ParentTournamentNodeId { get; set; } = string.Empty;

		#endregion Public Properties

		#region Constructor

		public Rel_TournamentNode_TournamentNodeKeyFilter()
		{
		}

		/// <summary>
		/// Reads both members of transport directly, so a null transport throws
		/// NullReferenceException.
		/// </summary>
		public Rel_TournamentNode_TournamentNodeKeyFilter(Rel_TournamentNode_TournamentNode transport)
		{
			TournamentNodeId = transport.TournamentNodeId;
			ParentTournamentNodeId = transport.ParentTournamentNodeId;
		}

		#endregion Constructor

		#region Public Methods and Operators

		public Rel_TournamentNode_TournamentNode ToTransport()
		{
			Rel_TournamentNode_TournamentNode transport = new Rel_TournamentNode_TournamentNode();
			transport.TournamentNodeId = TournamentNodeId;
			transport.ParentTournamentNodeId = ParentTournamentNodeId;
			return transport;
		}

		#endregion Public Methods and Operators
		
		#region Public Static Operators

		public static implicit operator Rel_TournamentNode_TournamentNode(Rel_TournamentNode_TournamentNodeKeyFilter filter)
		{
			return filter.ToTransport();
		}

		public static implicit operator Rel_TournamentNode_TournamentNodeKeyFilter(Rel_TournamentNode_TournamentNode transport)
		{
			return new Rel_TournamentNode_TournamentNodeKeyFilter(transport);
		}

		#endregion Public Static Operators
	}
}
