/*
 * Internal service, initialized with a multicast group, that hands out an injector service for a
 * given transport type and participant type.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using DradeZa.Feed.Infrastructure.Models;
using System;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	internal interface IInjectorServiceFactory : I_InternalService, IInitializable
	{
		void Initialize(int multiCastGroup);
		IInjectorService GetInjectorService(Type transportType, ParticipantType participantType);
	}
}
