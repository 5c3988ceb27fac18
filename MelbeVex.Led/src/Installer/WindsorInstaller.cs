/*
 * Registers LedHub as a singleton, then every class yielded by
 * WindsorExtensions.ClassesFromThisAssembly whose direct base type is not Hub, each named after
 * its class and registered under all its interfaces.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.Led.LedHandling;
using Microsoft.AspNetCore.SignalR;

namespace MelbeVex.Led.Installer
{
	public class WindsorInstaller : IWindsorInstaller
	{
		public void Install(IWindsorContainer container, IConfigurationStore store)
		{
			container.Register(Component.For<LedHub>().ImplementedBy<LedHub>().LifestyleSingleton());
			// The Where filter keeps LedHub, whose direct base type is Hub, from being registered
			// a second time.
			container.Register(WindsorExtensions.ClassesFromThisAssembly()
				.Where(type => typeof(Hub) != type.BaseType)
				.ConfigureFor<LedComPort>(registration => registration.LifestyleSingleton())
				.Configure(registration => registration.Named(registration.Implementation.Name))
				.WithServiceAllInterfaces()
				.Configure(registration => registration.LifestyleTransient()));
		}
	}
}
