using DradeZa.Feed.Infrastructure.Interfaces;
using System.Collections.Generic;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices
{
	/// <summary>
	/// The Interface to a BulkOperationHandler object for the 4State.
	/// </summary>
	/// <remarks>
	/// The handler object allows creation of <see cref="IBulkOperation"/> objects, which can be used to publish, update or remove multiple messages inside on TsfDataBus transaction.
	/// </remarks>
	public interface IBulkOperationHandler
	{
		/// <summary>
		/// Creates a new <see cref="IBulkOperation"/> ready for use.
		/// </summary>
		/// <remarks>
		/// You must not cache created bulk operations.
		/// </remarks>
		/// <returns>A new <see cref="IBulkOperation"/> object.</returns>
		IBulkOperation CreateBulkOperation();
		/// <summary>
		/// triggers a bulk publish within the passed bulk operation. Use the returned IResult to get the outcome of the single transport types send in the bulk publish and identifyible by this object.
		/// </summary>
		/// <remarks>
		/// In case the publishing is cancelled, then this will cause the $Cancelled result entries to be false.
		/// </remarks>
		/// <param name="transaction"></param>
		/// <returns></returns>
		IResult<IEnumerable<IResult>> BulkPublish(IBulkOperation transaction);
		/// <summary>
		/// Cancels the passed <see cref="IBulkOperation"/>
		/// </summary>
		/// <remarks>
		/// In case you cancel a bulk publish and have another thread waiting on it, then this will cause the $Cancelled result entries to be false.
		/// </remarks>
		/// <param name="transaction"></param>
		/// <returns></returns>
		IResult Cancel(IBulkOperation transaction);
	}
}
