/*
 * Keeps only the SportId key of a Sport, copying it in from a Sport through the constructor or
 * implicit conversion and out into a new Sport through ToTransport or the reverse conversion.
 */
namespace DradeZa.Feed.ServiceContract
{
	public class SportKeyFilter: DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<Sport>
	{
		#region Public Properties

		[Omg.Types.Key()]
		[Omg.Types.Bound(10)]
		public string SportId { get; set; } = string.Empty;

		#endregion Public Properties

		#region Constructor

		public SportKeyFilter()
		{
		}

		/// <summary>
		/// A null Sport throws NullReferenceException when SportId is read.
		/// </summary>
		public SportKeyFilter(Sport transport)
		{
			SportId = transport.SportId;
		}

		#endregion Constructor

		#region Public Methods and Operators

		public Sport ToTransport()
		{
			Sport transport = new Sport();
			transport.SportId = SportId;
			return transport;
		}

		#endregion Public Methods and Operators
		
		#region Public Static Operators

		public static implicit operator Sport(SportKeyFilter filter)
		{
			return filter.ToTransport();
		}

		public static implicit operator SportKeyFilter(Sport transport)
		{
			return new SportKeyFilter(transport);
		}

		#endregion Public Static Operators
	}
}
