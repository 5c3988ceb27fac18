/*
 * Registers this module's components with a Castle Windsor container: every type in the module
 * assembly by convention, then the API client explicitly, then a navigation view model factory
 * that Windsor generates.
 */
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Ui.RestApi.Navigation;
using MelbeVex.Ui.RestApi.Services;

namespace MelbeVex.Ui.RestApi.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        /// <summary>
        /// Convention registration names each component after its class and exposes it through all
        /// its interfaces and itself; transient means a new instance per resolve.
        /// </summary>
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Register all views, viewmodels, and services in the module assembly
            container.Register(
                Classes.FromAssemblyContaining<RestApiModule>()
                    .Pick()
                    .Configure(registration => registration.Named(registration.Implementation.Name))
                    .WithServiceAllInterfaces()
                    .WithServiceSelf()
                    .LifestyleTransient());

            // Register the API client service
            container.Register(
                Component.For<IApiClient>()
                    .ImplementedBy<ApiClient>()
                    .LifestyleTransient());
            
            // No class implements this interface; Windsor generates one, resolving on creation
            // methods and releasing on the void method.
            container.Register(
                Component.For<IRestApiNavigationViewModelFactory>()
                    .AsFactory());
        }
    }
}
