/*
 * Reduces a Rel_VenueLocation_VenueLocation to its VenueLocationId and ParentVenueLocationId and
 * rebuilds a transport from them. The constructor taking a transport and ToTransport do all the
 * copying, and the two implicit operators just call them so either type can be passed where the
 * other is expected.
 */
namespace DradeZa.Feed.ServiceContract
{
	public class Rel_VenueLocation_VenueLocationKeyFilter: DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<Rel_VenueLocation_VenueLocation>
	{
		#region Public Properties

		[Omg.Types.Key()]
		[Omg.Types.Bound(40)]
		public string VenueLocationId { get; set; } = string.Empty;
		[Omg.Types.Key()]
		[Omg.Types.Bound(40)]
		public string ParentVenueLocationId { get; set; } = string.Empty;

		#endregion Public Properties

		#region Constructor

		public Rel_VenueLocation_VenueLocationKeyFilter()
		{
		}

		public Rel_VenueLocation_VenueLocationKeyFilter(Rel_VenueLocation_VenueLocation transport)
		{
			VenueLocationId = transport.VenueLocationId;
			ParentVenueLocationId = transport.ParentVenueLocationId;
		}

		#endregion Constructor

		#region Public Methods and Operators

		public Rel_VenueLocation_VenueLocation ToTransport()
		{
			Rel_VenueLocation_VenueLocation transport = new Rel_VenueLocation_VenueLocation();
			transport.VenueLocationId = VenueLocationId;
			transport.ParentVenueLocationId = ParentVenueLocationId;
			return transport;
		}

		#endregion Public Methods and Operators
		
		#region Public Static Operators

		/// <summary>
		/// A null filter throws here as well, since ToTransport is called on it.
		/// </summary>
		public static implicit operator Rel_VenueLocation_VenueLocation(Rel_VenueLocation_VenueLocationKeyFilter filter)
		{
			return filter.ToTransport();
		}

		/// <summary>
		/// Converting a null transport this way reaches the constructor, which throws
		/// NullReferenceException on its first member access.
		/// </summary>
		public static implicit operator Rel_VenueLocation_VenueLocationKeyFilter(Rel_VenueLocation_VenueLocation transport)
		{
			return new Rel_VenueLocation_VenueLocationKeyFilter(transport);
		}

		#endregion Public Static Operators
	}
}
