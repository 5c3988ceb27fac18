/*
 * Internal failover handler exposing a parameterless Initialize beyond IInitializable.
 */
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	internal interface IInternalFailoverHandler : IInitializable
	{
		void Initialize();
	}
}
