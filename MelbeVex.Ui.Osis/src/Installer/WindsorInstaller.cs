/*
 * Registers the classes of this assembly with the Windsor container in two scans split by the
 * POCOViewModel attribute, so each class falls in exactly one scan. Unmarked classes are named
 * after their implementation and exposed under all their interfaces and as themselves. Marked view
 * models are built through PocoViewModelActivator and exposed under their default interfaces, and
 * both scans are transient.
 */
using Castle.Core;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using DevExpress.Mvvm.DataAnnotations;
using MelbeVex.Ui.Infrastructure.Installer;

namespace MelbeVex.Ui.Osis.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // normal registration
            container.Register(Classes
                .FromThisAssembly()
                .Where(type => AttributeHelper.HasAttribute(type, typeof(POCOViewModelAttribute)) == false)
                .Configure(registration => registration.Named(registration.Implementation.Name))
                .WithServiceAllInterfaces()
                .WithServiceSelf()
                .LifestyleTransient());

            // POCO ViewModels
            container.Register(Classes
                .FromThisAssembly()
                .Where(type => AttributeHelper.HasAttribute(type, typeof(POCOViewModelAttribute)))
                .Configure(r => r.Activator<PocoViewModelActivator>())
                .LifestyleTransient()
                .WithServiceDefaultInterfaces());
        }
    }
}
