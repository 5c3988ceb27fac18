using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace MelbeVex.Ui.Website.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Registers every class in this assembly as transient under its own type name,
            // exposing all its interfaces and itself.
            container.Register(Classes.FromThisAssembly().Pick().Configure(registration => registration.Named(registration.Implementation.Name)).WithServiceAllInterfaces().WithServiceSelf().LifestyleTransient());
        }
    }
}
