/*
 * Registers the container's components in order: first the handler filter, then the typed
 * factories, then every class of this assembly. Classes deriving directly from Hub become
 * singletons, and all others become transient components named after their class, which is the
 * name the GetById selector looks up.
 */
namespace MelbeVex.People.Installer
{
    using AdditionalNames;
    using Castle.Facilities.TypedFactory;
    using Castle.MicroKernel;
    using Castle.MicroKernel.Registration;
    using Castle.MicroKernel.SubSystems.Configuration;
    using Castle.Windsor;
    using Infrastructure.Extensions;
    using Microsoft.AspNetCore.SignalR;

    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // The filter is added before registration, so it already applies to the first
            // INamesGenerator resolution.
            container.Kernel.AddHandlersFilter(new CustomFilterNamesGenerators());

            // The selector must itself be a component, because SelectedWith resolves it from the
            // container.
            container.Register(Component.For<CustomTypedFactoryComponentSelector>());
            container.Register(Component.For<INamesGeneratorFactory>().AsFactory(configuration =>
            {
                configuration.SelectedWith<CustomTypedFactoryComponentSelector>();
            }));
            container.Register(Component.For<INamesFixerFactory>().AsFactory());

            // Only direct subclasses of Hub match here; WithServiceSelf lets them be resolved by
            // their concrete type.
            container.Register(WindsorExtensions.ClassesFromThisAssembly().Where(type => type.BaseType == typeof(Hub)).WithServiceAllInterfaces().WithServiceSelf().LifestyleSingleton());
            container.Register(WindsorExtensions.ClassesFromThisAssembly().Where(type => type.BaseType != typeof(Hub)).WithServiceAllInterfaces().Configure(registration =>
            {
                // Naming each component after its class lets a string passed to GetById resolve
                // it, e.g. GetById("SomeGenerator").
                registration.Named(registration.Implementation.Name).LifestyleTransient();
            }));
        }
    }
}
