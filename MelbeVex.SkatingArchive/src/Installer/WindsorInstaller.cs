/*
 * Registers the hub as one shared instance under both its class and ISkatingArchive. It then
 * registers the classes that ClassesFromThisAssembly selects as transient under all their
 * interfaces, each named after its class.
 */
using Castle.Core;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Infrastructure.Extensions;
using ServiceContracts.SkatingArchive;

namespace MelbeVex.SkatingArchive.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<SkatingArchiveHub, ISkatingArchive>().ImplementedBy<SkatingArchiveHub>().LifestyleSingleton());
            container.Register(WindsorExtensions.ClassesFromThisAssembly()
                .Where(type => typeof(ISkatingArchive) != type)
                .WithServiceAllInterfaces().Configure(registration => registration.Named(registration.Implementation.Name).LifestyleTransient()));
        }
    }
}
