/*
 * Registers every class in this assembly with Windsor under its implementation type name, exposed
 * both as all its interfaces and as itself, and transient unless overridden. The draw main,
 * control and screen view models are singletons. All of them except the control view model are
 * flagged Start, so the startable facility creates them eagerly. The three factory interfaces get
 * typed-factory implementations whose void Dispose methods release what Create returned.
 */
using Castle.Core;
using Castle.Facilities.Startable;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Ui.Draw.Navigation;

namespace MelbeVex.Ui.Draw.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Classes.FromThisAssembly()
                    .Pick()
                    .Configure(
                        registration =>
                        {
                            // Names use only the class's simple name, so two classes with the same
                            // name in different namespaces would clash at registration.
                            registration.Named(registration.Implementation.Name);
                        })
                    .ConfigureFor<ViewModels.DrawMainViewModel>(
                        registration => registration.LifestyleSingleton().Start())
                    .ConfigureFor<ViewModels.DrawControlViewModel>(registration => registration.LifestyleSingleton())
                    .ConfigureFor<ViewModels.DrawScreenDrawViewModel>(
                        registration => registration.LifestyleSingleton().Start())
                    .ConfigureFor<ViewModels.DrawScreenEntriesViewModel>(
                        registration => registration.LifestyleSingleton().Start())
                    .ConfigureFor<ViewModels.DrawScreenOfficialsViewModel>(
                        registration => registration.LifestyleSingleton().Start())
                    .ConfigureFor<ViewModels.DrawScreenOpenerViewModel>(
                        registration => registration.LifestyleSingleton().Start())
                    .ConfigureFor<ViewModels.DrawScreenResultViewModel>(
                        registration => registration.LifestyleSingleton().Start())
                    .WithServiceAllInterfaces()
                    .WithServiceSelf()
                    .LifestyleTransient());

            // AsFactory makes Windsor supply the implementation: Create resolves a
            // DrawScreenWrapper and passes the screen argument in as a dependency.
            container.Register(Component.For<IDrawScreenWrapperFactory>().AsFactory());

            container.Register(Component.For<IDrawNavigationViewModelFactory>().AsFactory());

            // HostFactories
            container.Register(Component.For<ViewModels.IDrawScreenHostFactory>().AsFactory());
        }
    }
}
