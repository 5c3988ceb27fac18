/*
 * Injector set up with a multicast group and destination-type registration, exposing a property
 * name and a typed value.
 */
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.Injectors
{
	internal interface IGeneralInjector : IInitializable
	{
		void Init(int multiCastGroup);
		void RegisterForInjection<TDest>();
		string GetPropertyName();
		TDest GetValue<TDest>();
	}
}
