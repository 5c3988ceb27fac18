/*
 * Registers components in a Castle Windsor container: the hub under two services, and the
 * remaining assembly classes by all their interfaces.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Extensions;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts.Hovtp.Interfaces;

namespace MelbeVex.Hovtp.Installer;

public class WindsorInstaller : IWindsorInstaller
{
    public void Install(IWindsorContainer container, IConfigurationStore store)
    {
        // One shared instance serves both HovtpHub and IHovtpHub resolutions.
        container.Register(Component.For<HovtpHub, IHovtpHub>()
            .ImplementedBy<HovtpHub>()
            .LifestyleSingleton());

        // Hub types are filtered out so the hub is not registered twice; each component is named
        // after its class, the two wrapper interfaces get singletons and everything else is
        // transient.
        container.Register(
            WindsorExtensions.ClassesFromThisAssembly()
                .Where(type => !typeof(Hub).IsAssignableFrom(type))
                .Configure(reg => reg.Named(reg.Implementation.Name))
                .ConfigureFor<IHttpOvtpClientWrapper>(registration => registration.LifestyleSingleton())
                .ConfigureFor<IHttpRestClientWrapper>(registration => registration.LifestyleSingleton())
                .WithServiceAllInterfaces()
                .LifestyleTransient());
    }
}
