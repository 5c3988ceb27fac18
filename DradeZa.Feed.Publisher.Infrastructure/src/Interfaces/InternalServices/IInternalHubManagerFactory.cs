/*
 * Factory whose Create call returns an internal hub manager.
 */
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	internal interface IInternalHubManagerFactory
	{
		IInternalHubManager Create();
	}
}
