/*
 * Hands out bulk operations bound to one publish handler and topic group. Initialize stores both
 * values and must run before the other members, each of which checks Initialized.
 * CreateBulkOperation gets a fresh operation from the factory and passes it the stored pair.
 * BulkPublish and Cancel just forward to the operation they are given.
 */
using System.Collections.Generic;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
namespace DradeZa.Feed.Publisher.Api.ExternalServices
{
	internal class PublisherBulkOperationHandler : IInternalBulkOperationHandler
	{
		private readonly IBulkOperationFactory _bulkOperationFactory;
		private string _topicGroupName;
		private IPublishHandler _publisherManager;

		public PublisherBulkOperationHandler(IBulkOperationFactory bulkOperationFactory)
		{
			Ensure.That(bulkOperationFactory, "bulkOperationFactory").IsNotNull();
			_bulkOperationFactory = bulkOperationFactory;
		}

		/// <summary>
		/// Creates a <see cref="IBulkOperation"/>.
		/// </summary>
		/// <returns><see cref="IBulkOperation"/></returns>
		public IBulkOperation CreateBulkOperation()
		{
			Ensure.That(Initialized, "Initialized").Is(true);
			var result = _bulkOperationFactory.Create();
			// The handler and group name are copied into the operation when it is created. A later
			// Initialize call therefore affects only operations created after it.
			result.Initialize(_publisherManager, _topicGroupName);
			return result;
		}

		/// <summary>
		/// <see cref="IBulkOperation.BulkPublish"/>
		/// </summary>
		public IResult<IEnumerable<IResult>> BulkPublish(IBulkOperation transaction)
		{
			Ensure.That(Initialized, "Initialized").Is(true);
			// Whatever IBulkOperation is passed is forwarded as is. Its own state decides the
			// result.
			return transaction.BulkPublish();
		}

		/// <summary>
		/// <see cref="IBulkOperation.Cancel"/>
		/// </summary>
		public IResult Cancel(IBulkOperation transaction)
		{
			Ensure.That(Initialized, "Initialized").Is(true);
			return transaction.Cancel();
		}

		#region InternalBulkOperationHandler

		/// <summary>
		/// Initializes a <see cref="IBulkOperationHandler"/> for a distinct <see cref="IPublishHandler"/> implementation and topics.
		/// </summary>
		/// <param name="publishHandler">External new publish handler.</param>
		/// <param name="topicGroupName">New compose topic assignment.</param>
		public void Initialize(IPublishHandler publishHandler, string topicGroupName)
		{
			Ensure.That(publishHandler, "publishHandler").IsNotNull();
			Ensure.That(topicGroupName, "topicGroupName").IsNotNull();
			_publisherManager = publishHandler;
			_topicGroupName = topicGroupName;
			// This is set last, so Initialized turns true only after both fields are stored.
			Initialized = true;
		}

		public bool Initialized
		{
			get;
			private set;
		}
		#endregion
	}
}
