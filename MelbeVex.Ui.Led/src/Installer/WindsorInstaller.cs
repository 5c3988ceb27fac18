/*
 * Registers every class in this assembly with the Windsor container, each named after its
 * implementation type, exposed as itself and all its interfaces, and created fresh on each
 * resolve.
 */
namespace MelbeVex.Ui.Led.Installer
{
    using Castle.MicroKernel.Registration;
    using Castle.MicroKernel.SubSystems.Configuration;
    using Castle.Windsor;

    using MelbeVex.Ui.Led.ViewModels;

    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Classes.FromThisAssembly().Pick().Configure(registration => registration.Named(registration.Implementation.Name))
                .WithServiceAllInterfaces().WithServiceSelf().LifestyleTransient());
        }
    }
}
