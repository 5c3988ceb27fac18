using DradeZa.Feed.Infrastructure.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices
{
	/// <summary>
	/// The interface to a bulk operation object.
	/// </summary>
	/// <remarks>
	/// Represents a collection of Publish-, Update- and Remove-Operations that are committed to the TsfDataBus at once.
	/// This object must not be used after <see cref="IBulkOperation.BulkPublish"/> or <see cref="IBulkOperation.Cancel"/> was called.
	/// </remarks>
	public interface IBulkOperation : DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices.IPublishHandler, IDisposable
	{
		/// <summary>
		/// Publish or Remove all messages inside <see cref="IBulkOperation"/> to / from the TsfDataBus in one transaction.
		/// </summary>
		/// <returns></returns>
		IResult<IEnumerable<IResult>> BulkPublish();
		/// <summary>
		/// Cancels all Publish-, Update- and Remove-Operations within the <see cref="IBulkOperation"/>.
		/// <para>
		/// After calling <see cref="Cancel"/> all Publish- and Remove-Operations made with this <see cref="IBulkOperation"/> will be ignored.
		/// 
		/// Be aware that this <see cref="IBulkOperation"/> instance cannot be used after <see cref="Cancel"/> because it is immediatively disposed.
		/// In case you want to run a new Bulk-Operation, please create a new <see cref="IBulkOperation"/>.
		/// </para>
		/// </summary>
		/// <returns></returns>
		IResult Cancel();
	}
}
