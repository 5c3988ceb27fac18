/*
 * Registers this assembly's components with Castle Windsor. The two SignalR hubs are singletons,
 * each resolvable by its class and by its interface. Every other non-hub class is registered under
 * all its interfaces with a transient lifestyle.
 */
using Castle.Facilities.Startable;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.Television.Handling;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts.Television;

namespace MelbeVex.Television.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // As a singleton, resolving TelevisionHub or ITelevisionHub returns the same instance.
            // Its main-mode flag and event subscription therefore last for the whole application.
            container.Register(
                Component.For<TelevisionHub, ITelevisionHub>()
                    .ImplementedBy<TelevisionHub>()
                    .LifestyleSingleton());
            container.Register(
                Component.For<TelevisionControlHub, ITelevisionControlHub>()
                    .ImplementedBy<TelevisionControlHub>()
                    .LifestyleSingleton());

            // Hub subclasses are filtered out so that the two hubs registered above are not
            // registered again as transient. MessageListener gets a singleton lifestyle and
            // Start() through ConfigureFor.
            container.Register(
                    WindsorExtensions.ClassesFromThisAssembly()
                        .Where(type => !typeof(Hub).IsAssignableFrom(type))
                        .ConfigureFor<MessageListener>(registration => registration.LifestyleSingleton().Start())
                        .WithServiceAllInterfaces()
                        .Configure(registration => registration.LifestyleTransient()));
        }
    }
}
