/*
 * Internal side of a bulk operation: the public bulk contract plus an Initialize overload that
 * binds it to a publish handler and topic group name.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	internal interface IInternalBulkOperation : DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices.IBulkOperation, IInitializable
	{
		void Initialize(DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices.IPublishHandler publishHandler, string topicGroupName);
	}
}
