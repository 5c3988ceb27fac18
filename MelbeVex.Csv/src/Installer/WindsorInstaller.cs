/*
 * Registers CsvHub with Windsor as one shared singleton, then registers the classes returned by
 * ClassesFromThisAssembly as transient components, named and exposed under all their interfaces.
 */
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Csv;
using MelbeVex.Infrastructure.Extensions;
using Microsoft.AspNetCore.SignalR;

namespace MelbeVex.Csv.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            //注入CSV通信Hub
            container.Register(
                Component.For<CsvHub>().ImplementedBy<CsvHub>().LifestyleSingleton()
            );

            // Only the immediate BaseType is compared, so classes deriving from Hub directly are
            // skipped while deeper Hub subclasses still pass.
            container.Register(WindsorExtensions.ClassesFromThisAssembly().Where(type => typeof(Hub) != type.BaseType)
                .Configure(registration =>
                {
                    // Names must be unique in the container, so two classes sharing a short name
                    // would clash.
                    registration.Named(registration.Implementation.Name);
                })
                .WithServiceAllInterfaces()
                .Configure(registration =>
                {
                    // Each resolve creates a new instance.
                    registration.LifestyleTransient();
                })
            );
        }
    }
}
