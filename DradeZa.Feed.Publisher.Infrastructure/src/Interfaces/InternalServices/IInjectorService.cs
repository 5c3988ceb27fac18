/*
 * Injector service initialized for a transport type; Inject takes and returns an item of type T.
 */
using DradeZa.Feed.Infrastructure.Interfaces;
using System;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices
{
	internal interface IInjectorService : IInitializable
	{
		void Init(Type transportType);
		T Inject<T>(T item) where T : class;
	}
}
