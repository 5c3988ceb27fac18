/*
 * Registers this assembly's classes with the Windsor container.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Ui.SkatingArchive.Views;

namespace MelbeVex.Ui.SkatingArchive.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Every class in the assembly is picked, named after its type name, exposed under all
            // its interfaces and its own type, and created anew on each resolve.
            container.Register(Classes.FromThisAssembly()
                .Pick()
                .Configure(componentRegistration => componentRegistration.Named(componentRegistration.Implementation.Name))
                .WithServiceAllInterfaces()
                .WithServiceSelf()
                .LifestyleTransient());
        }
    }
}
