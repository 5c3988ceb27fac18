/*
 * Registers every class in this assembly with Windsor, naming each by its implementation type and
 * exposing it under all its interfaces and itself. Most classes are transient. JudgeOnOffViewModel
 * is set up as a singleton started through the Startable facility.
 */
using Castle.Facilities.Startable;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Ui.Expert.ViewModels;

namespace MelbeVex.Ui.Expert.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Classes.FromThisAssembly()
                .Pick()
                .Configure(registration => registration.Named(registration.Implementation.Name))
                .ConfigureFor<JudgeOnOffViewModel>(
                    registration => registration.LifestyleSingleton().Start()
                )
                .WithServiceAllInterfaces()
                .WithServiceSelf()
                .LifestyleTransient()
            );
        }
    }
}
