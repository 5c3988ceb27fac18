/*
 * Internal publisher manager: the public manager contract plus initialization by topic group name
 * and participant type, and access to an internal query handler.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	internal interface IInternalPublisherManager : DradeZa.Feed.Publisher.Infrastructure.Interfaces.ExternalServices.IPublisherManager, IParticipantManager, IInitializable
	{
		void Initialize(string topicGroupName, ParticipantType participantType);
		IInternalQueryHandler InternalQueryHandler { get; }
	}
}
