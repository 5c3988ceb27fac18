/*
 * Internal side of the bulk operation handler, adding an Initialize overload that supplies the
 * publish handler and topic group name the handler works with.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	internal interface IInternalBulkOperationHandler : DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices.IBulkOperationHandler, IInitializable
	{
		void Initialize(DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices.IPublishHandler publishHandler, string topicGroupName);
	}
}
