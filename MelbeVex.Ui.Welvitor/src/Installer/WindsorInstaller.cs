/*
 * Registers every class of this assembly with the container as transient, in two groups split by
 * the POCOViewModel attribute: plain classes are exposed under all their interfaces and
 * themselves, and POCO view models are built by PocoViewModelActivator and exposed under the
 * interfaces whose names match the class name.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using DevExpress.Mvvm.DataAnnotations;
using MelbeVex.Ui.Infrastructure.Installer;

namespace MelbeVex.Ui.Welvitor.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // This filter and the one in the second registration are exact complements, so each
            // class lands in exactly one group.
            container.Register(Classes.FromThisAssembly()
                .Where(type => !AttributeHelper.HasAttribute(type, typeof(POCOViewModelAttribute))).Configure(registration =>
                {
                    // Names each component after its class name, so two classes with the same name
                    // in this assembly would clash.
                    registration.Named(registration.Implementation.Name);
                })
                .WithServiceAllInterfaces()
                .WithServiceSelf()
                .LifestyleTransient());

            // POCO view models
            container.Register(Classes.FromThisAssembly()
                .Where(type => AttributeHelper.HasAttribute(type, typeof(POCOViewModelAttribute)))
                .Configure(r => r.Activator<PocoViewModelActivator>())
                .LifestyleTransient()
                .WithServiceDefaultInterfaces());
        }
    }
}
