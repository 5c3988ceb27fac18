/*
 * Registers the classes of this assembly with the Windsor container, so each can be resolved as
 * itself or through any interface it implements.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;

namespace MelbeVex.Ui.TimingScoringFeed.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Classes.FromThisAssembly()
                    .Pick()
                    .Configure(registration => registration.Named(registration.Implementation.Name))
                    .WithServiceAllInterfaces()
                    .WithServiceSelf()
                    .LifestyleTransient()
                );
        }
    }
}
