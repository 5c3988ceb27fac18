using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using DevExpress.Mvvm.DataAnnotations;
using MelbeVex.Ui.Infrastructure.Installer;

namespace MelbeVex.Ui.Website.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Registers every class in this assembly but the POCO view models as transient under its
            // own type name, exposing all its interfaces and itself.
            container.Register(Classes.FromThisAssembly().Where(type => !AttributeHelper.HasAttribute(type, typeof(POCOViewModelAttribute))).Configure(registration => registration.Named(registration.Implementation.Name)).WithServiceAllInterfaces().WithServiceSelf().LifestyleTransient());

            // POCO view models
            container.Register(Classes.FromThisAssembly().Where(type => AttributeHelper.HasAttribute(type, typeof(POCOViewModelAttribute))).Configure(r => r.Activator<PocoViewModelActivator>()).LifestyleTransient().WithServiceDefaultInterfaces());
        }
    }
}
