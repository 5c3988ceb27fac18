/*
 * Registers this assembly's components with a Castle Windsor container. The text output hub is
 * registered once as a shared singleton, exposed both as itself and as its ITextOutputHub
 * contract. The assembly's classes are then registered against all their interfaces, each named
 * after its implementation class and given a transient lifestyle.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Infrastructure;
using MelbeVex.Infrastructure.Extensions;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts.TextOutput;

namespace MelbeVex.TextOutput.Installer;

public class WindsorInstaller : IWindsorInstaller
{
    public void Install(IWindsorContainer container, IConfigurationStore store)
    {
        // A singleton lifestyle makes every resolve of the hub or its contract return the same
        // instance.
        container.Register(
            Component.For<TextOutputHub, ITextOutputHub>()
                .ImplementedBy<TextOutputHub>()
                .LifestyleSingleton()
        );
        container.Register(WindsorExtensions.ClassesFromThisAssembly()
            .Where(type => typeof(ITextOutputHub) != type)
            .WithServiceAllInterfaces()
            .Configure(registration => registration.Named(registration.Implementation.Name).LifestyleTransient()));
        // Class-name naming lets a registered component be looked up by the name of its
        // implementing class.
        container.Register(WindsorExtensions.ClassesFromThisAssembly()
            .Where(type => typeof(Hub<>) != type.BaseType)
            .Configure(registration => registration.Named(registration.Implementation.Name))
            .WithServiceAllInterfaces()
            .Configure(registration => registration.LifestyleTransient()));
    }
}
