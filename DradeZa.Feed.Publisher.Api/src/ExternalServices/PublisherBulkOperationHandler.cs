using System.Collections.Generic;
using EnsureThat;
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;
namespace DradeZa.Feed.Publisher.Api.ExternalServices
{
	/// <summary>
	/// Hands out batches bound to the publish handler and topic group given at Initialize; it keeps
	/// no reference to the batches it creates.
	/// </summary>
	internal class PublisherBulkOperationHandler : IInternalBulkOperationHandler
	{
		private readonly IBulkOperationFactory _bulkOperationFactory;
		private string _topicGroupName;
		private IPublishHandler _publisherManager;

		public PublisherBulkOperationHandler(IBulkOperationFactory bulkOperationFactory)
		{
			Param<IBulkOperationFactory> param = Ensure.That(bulkOperationFactory, "bulkOperationFactory");
			param.IsNotNull();
			_bulkOperationFactory = bulkOperationFactory;
		}

		/// <summary>
		/// Creates a <see cref="IBulkOperation"/>.
		/// </summary>
		/// <returns><see cref="IBulkOperation"/></returns>
		public IBulkOperation CreateBulkOperation()
		{
			Param<bool> initialized = Ensure.That(Initialized, "Initialized");
			initialized.Is(true);
			var result = _bulkOperationFactory.Create();
			result.Initialize(_publisherManager, _topicGroupName);
			return result;
		}

		/// <summary>
		/// <see cref="IBulkOperation.BulkPublish"/>
		/// </summary>
		public IResult<IEnumerable<IResult>> BulkPublish(IBulkOperation transaction)
		{
			Param<bool> initialized = Ensure.That(Initialized, "Initialized");
			initialized.Is(true);
			var result = transaction.BulkPublish();
			return result;
		}

		/// <summary>
		/// <see cref="IBulkOperation.Cancel"/>
		/// </summary>
		public IResult Cancel(IBulkOperation transaction)
		{
			Param<bool> initialized = Ensure.That(Initialized, "Initialized");
			initialized.Is(true);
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
			Param<IPublishHandler> param = Ensure.That(publishHandler, "publishHandler");
			param.IsNotNull();
			var param1 = Ensure.That(topicGroupName, "topicGroupName");
			param1.IsNotNull();
			_publisherManager = publishHandler;
			_topicGroupName = topicGroupName;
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
