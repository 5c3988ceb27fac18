/*
 * Contract for injecting values into an arbitrary object instance.
 */
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Publisher.Infrastructure.Interfaces.Injectors
{
	internal interface IPropertyInjector
	{
		void Inject(object item);
	}
}
