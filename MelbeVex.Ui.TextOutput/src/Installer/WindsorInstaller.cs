/*
 * Registers every class in this assembly with the Windsor container as transient components, so
 * each resolve creates a new instance, available under all of its interfaces and its own type.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace MelbeVex.Ui.TextOutput.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Classes.FromThisAssembly().Pick()
                    .Configure(
                        registration =>
                        {
                            // Components are named by simple class name, so class names here must
                            // be unique even across namespaces.
                            registration
                                .Named(registration.Implementation.Name);
                        })
                    .WithServiceAllInterfaces()
                    .WithServiceSelf()
                    .LifestyleTransient());
        }
    }
}
