/*
 * Registers this assembly's classes with Windsor in two groups, split by the POCOViewModel
 * attribute, and adds two typed factories. Classes without the attribute are named after their
 * class and exposed as themselves and as every interface they implement. Classes with the
 * attribute are created through PocoViewModelActivator and exposed through their default
 * interface. Every registration is transient, so each resolve returns a new instance.
 */
using System.Linq;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using DevExpress.Mvvm.DataAnnotations;
using MelbeVex.Ui.Hovtp.Factories;
using MelbeVex.Ui.Hovtp.Navigation;
using MelbeVex.Ui.Hovtp.ViewModels;
using MelbeVex.Ui.Infrastructure.Installer;

namespace MelbeVex.Ui.Hovtp.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store)
        {
            container.Register(Classes.FromThisAssembly()
                        .Where(type => !AttributeHelper.HasAttribute(type, typeof(POCOViewModelAttribute)))
                        .Configure(registration => { registration.Named(registration.Implementation.Name); })
                        .WithServiceAllInterfaces()
                        .WithServiceSelf()
                        .LifestyleTransient()
                );

            // AsFactory makes Windsor implement these interfaces itself and resolve components
            // when their methods are called.
            container.Register(Component.For<ICurrentSettingFactory>().AsFactory());
            container.Register(Component.For<IHovtpSettingsNavigationViewModelFactory>().AsFactory());
            container.Register(Classes.FromThisAssembly()
                        .Where(type => AttributeHelper.HasAttribute(type, typeof(POCOViewModelAttribute)))
                        .Configure(r => r.Activator<PocoViewModelActivator>())
                        .LifestyleTransient()
                        .WithServiceDefaultInterfaces()
                );
        }
    }
}
