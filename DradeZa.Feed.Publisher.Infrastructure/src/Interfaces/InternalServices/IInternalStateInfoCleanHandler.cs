/*
 * Internal state-info clean handler, adding initialization with a topic group name to the public
 * clean contract.
 */
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	internal interface IInternalStateInfoCleanHandler : IStateInfoCleanHandler
	{
		void Initialize(string topicGroupName);
	}
}
