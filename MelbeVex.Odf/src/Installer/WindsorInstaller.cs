/*
 * Registers the ODF components with the Windsor container. A custom sub-resolver is added, the
 * three hubs are singletons, and the factory interfaces are typed factories, two of which choose
 * components through selector classes. The controller gets a fixed name, then every other class of
 * the assembly except SignalR hubs is registered by convention under its class name with all its
 * interfaces. MessageListener and OdfTcpClient are singletons started by the container, and Result
 * receives its four extended-result parts by component name.
 */
using Castle.Facilities.Startable;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using MelbeVex.Infrastructure.CommonCodes;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.Odf.Builder;
using MelbeVex.Odf.Builder.Helper;
using MelbeVex.Odf.Builder.SubElements;
using MelbeVex.Odf.Builder.SubElements.Interfaces;
using MelbeVex.Odf.Importer;
using MelbeVex.Odf.OdfHandling;

using CommonCodesSelector = MelbeVex.Odf.Builder.Helper.CommonCodesSelector;

namespace MelbeVex.Odf.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store)
        {
            // The sub-resolver is consulted when the kernel resolves dependencies.
            container.Kernel.Resolver.AddSubResolver(new OdfSelector(container.Kernel));
            container.Register(Component.For<OdfHub>().ImplementedBy<OdfHub>().LifestyleSingleton());
            container.Register(Component.For<OdfImportHub>().ImplementedBy<OdfImportHub>().LifestyleSingleton());
            container.Register(Component.For<OdfExportHub>().ImplementedBy<OdfExportHub>().LifestyleSingleton());
            // Windsor generates these factory implementations: their methods resolve components
            // from the container instead of hand-written code.
            container.Register(Component.For<IOdfComputerFactory>().AsFactory());
            container.Register(Component.For<IOdfUnitImporterFactory>().AsFactory());
            container.Register(Component.For<IExtendedInfosFactory>().AsFactory());
            container.Register(Component.For<ICompetitorResultFinderFactory>().AsFactory());
            container.Register(Component.For<IMedalFactory>().AsFactory());
            container.Register(Component.For<IResultStatusCumulativeFactory>().AsFactory());
            // Message creators are picked by the selector rather than by return type alone.
            container.Register(Component.For<IOdfMessageCreatorFactory>().AsFactory(configuration =>
                configuration.SelectedWith<ComponentByNameSelectorOdf>()));
            container.Register(Component.For<ICommonCodesFactory>().AsFactory(configuration =>
                configuration.SelectedWith<CommonCodesSelector>()));
            container.Register(Component.For<CommonCodesSelector>());
            container.Register(Component.For<ComponentByNameSelectorOdf>());
            container.Register(Component.For<MelbeVex.Odf.Controller.OdfController>().ImplementedBy<MelbeVex.Odf.Controller.OdfController>()
                .Named("OdfController")
                .LifestyleTransient());
            // Classes deriving from SignalR Hub are left out of the scan. Start makes the
            // startable facility start the listener and TCP client once they can be created, and
            // the Result dependencies refer to the names given by
            // registration.Named(registration.Implementation.Name), so each such string must equal
            // a class name in the assembly.
            container.Register(
                WindsorExtensions.ClassesFromThisAssembly().Where(type => !typeof(Microsoft.AspNetCore.SignalR.Hub).IsAssignableFrom(type))
                    .ConfigureFor<MessageListener>(registration => registration.LifestyleSingleton().Start())
                    .ConfigureFor<OdfTcpClient>(registration => registration.LifestyleSingleton().Start())
                    .WithServiceAllInterfaces()
                    .ConfigureFor<Cache>(registration => registration.LifestyleSingleton())
                    .ConfigureFor<Result>(registration => registration
                        .DependsOn(Dependency.OnComponent("extendedResultComponent", "ExtendedResultComponent"))
                        .DependsOn(Dependency.OnComponent("extendedResultDeduction", "ExtendedResultDeduction"))
                        .DependsOn(Dependency.OnComponent("extendedResultElement", "ExtendedResultElement"))
                        .DependsOn(Dependency.OnComponent("extendedResultTotal", "ExtendedResultTotal")))
                    .Configure(registration => registration.Named(registration.Implementation.Name))
                    .Configure(registration => registration.LifestyleTransient())
                );
        }
    }
}
