/*
 * Sets up the OSIS components in the Windsor container. The hub gets its own registration as a
 * single shared instance. An assembly scan then registers the remaining classes under all their
 * interfaces, with the TCP client given special handling.
 */
using Castle.Facilities.Startable;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.Osis.Connection;
using Microsoft.AspNetCore.SignalR;

namespace MelbeVex.Osis.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // The scan below skips every type assignable to Hub, so the hub is registered only
            // here, under its own class.
            container.Register(Component.For<OsisHub>().ImplementedBy<OsisHub>().LifestyleSingleton());

            // The TCP client is a started singleton; every other class is transient under all its
            // interfaces.
            container.Register(
                WindsorExtensions.ClassesFromThisAssembly()
                    .Where(type => !typeof(Hub).IsAssignableFrom(type))
                    .ConfigureFor<OsisTcpClient>(registration => registration.LifestyleSingleton().Start())
                    .WithServiceAllInterfaces()
                    .Configure(registration => registration.LifestyleTransient()));
        }
    }
}
