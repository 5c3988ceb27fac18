/*
 * Wraps the single key ResultId of a Result: the transport constructor and implicit conversion
 * copy it from a Result, and ToTransport and the reverse conversion create a new Result with only
 * ResultId set.
 */
namespace DradeZa.Feed.ServiceContract
{
	public class ResultKeyFilter: DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<Result>
	{
		#region Public Properties

		/// <summary>
		/// Defaults to an empty string, so a new filter never holds null here unless null is
		/// assigned.
		/// </summary>
		[Omg.Types.Key()]
		[Omg.Types.Bound(100)]
		public string ResultId { get; set; } = string.Empty;

		#endregion Public Properties

		#region Constructor

		public ResultKeyFilter()
		{
		}

		public ResultKeyFilter(Result transport)
		{
			ResultId = transport.ResultId;
		}

		#endregion Constructor

		#region Public Methods and Operators

		public Result ToTransport()
		{
			Result transport = new Result();
			transport.ResultId = ResultId;
			return transport;
		}

		#endregion Public Methods and Operators
		
		#region Public Static Operators

		public static implicit operator Result(ResultKeyFilter filter)
		{
			return filter.ToTransport();
		}

		public static implicit operator ResultKeyFilter(Result transport)
		{
			return new ResultKeyFilter(transport);
		}

		#endregion Public Static Operators
	}
}
