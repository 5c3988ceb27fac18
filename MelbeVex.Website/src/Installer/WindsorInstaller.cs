/*
 * Registers the website module's components with Windsor: the hub, the website service, the typed
 * website factory with its selector, and the rest of the assembly's classes. The ordering of the
 * two assembly-wide passes sets the names the selector relies on and makes MessageListener a
 * started singleton.
 */
using System.Linq;
using Castle.Core.Internal;
using Castle.Facilities.Startable;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.Website.Handling;
using MelbeVex.Website.Website;
using Microsoft.AspNetCore.SignalR;

namespace MelbeVex.Website.Installer;

public class WindsorInstaller : IWindsorInstaller
{
    public void Install(IWindsorContainer container, IConfigurationStore store)
    {
        // One hub instance serves both as itself and as the contract interface.
        container.Register(Component.For<WebsiteHub, ServiceContracts.Website.IWebsiteHub>().ImplementedBy<WebsiteHub>().LifestyleSingleton());

        container.Register(Component.For<WebsiteService>().LifestyleSingleton());

        container.Register(Component.For<IWebsiteFactory>().AsFactory(configuration => configuration.SelectedWith<CategoryWebsiteSelector>()));
        container.Register(Component.For<CategoryWebsiteSelector>());

        // Every class here is registered under its class name, which is the name
        // CategoryWebsiteSelector returns.
        container.Register(WindsorExtensions.ClassesFromThisAssembly().Where(type => typeof (ServiceContracts.Website.IWebsiteHub) != type).WithServiceAllInterfaces().Configure(registration => registration.Named(registration.Implementation.Name).LifestyleTransient()));

        // This pass skips SignalR Hub subclasses. MessageListener becomes a singleton marked
        // Start(), so it is created eagerly and its subscriptions exist without anyone resolving
        // it.
        container.Register(WindsorExtensions.ClassesFromThisAssembly().Where(type => type.BaseType != typeof (Hub))
                                  .ConfigureFor<MessageListener>(registration => registration.LifestyleSingleton().Start())
                                  .WithServiceAllInterfaces().Configure(registration => registration.LifestyleTransient()));
    }
}
