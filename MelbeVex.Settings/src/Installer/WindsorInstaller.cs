/*
 * Registers the settings module's components in Castle Windsor. SignalR hub classes become
 * singletons exposed as themselves, their base type and all interfaces. PdfController is
 * registered alone as a named transient. Every other class becomes transient under all its
 * interfaces, with some named and one marked default. Two handler filters then hide
 * DefaultNameCreator from the long name-creator services, and two interfaces are registered as
 * typed factories that the container implements.
 */
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.Settings.Controller;
using MelbeVex.Settings.Helpers;
using MelbeVex.Settings.Importer;
using MelbeVex.Settings.Importer.Pdf;
using Microsoft.AspNetCore.SignalR;

namespace MelbeVex.Settings.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Windsor supplies the implementation of IPdfToElementFactory; its calls resolve
            // components from this container.
            container.Register(Component.For<IPdfToElementFactory>().AsFactory());
            container.Register(
                WindsorExtensions.ClassesFromThisAssembly()
                    .Where(type => typeof(Hub).IsAssignableFrom(type) && typeof(PdfController) != type)
                        .WithServiceSelf()
                        .WithServiceBase()
                        .WithServiceAllInterfaces()
                        .LifestyleSingleton()
                    );
            container.Register(Component.For<PdfController>().ImplementedBy<PdfController>().Named("PdfController").LifestyleTransient());
            container.Register(
                WindsorExtensions.ClassesFromThisAssembly()
                    .Where(type => !typeof(Hub).IsAssignableFrom(type) && typeof(PdfController) != type)
                    .WithServiceAllInterfaces()
                    .ConfigureFor<PdfToElementSinglesAndPairs>(registration => registration.Named("SinglesPairsImporter"))
                    .ConfigureFor<PdfToElementIceDance>(registration => registration.Named("IceDanceImporter"))
                    .ConfigureFor<DefaultNameCreator>(registration => registration.IsDefault())
                    .Configure(registration => registration.LifestyleTransient())
                    .ConfigureFor<ILongNameSelector>(registration => registration.Named(registration.Implementation.Name).LifestyleTransient())
                    );
            // Filters act at resolution time, so registering them after the components still
            // affects every resolve.
            container.Kernel.AddHandlersFilter(new SynchronizedNameCreatorFilter());
            container.Kernel.AddHandlersFilter(new SinglesPairsIceDanceNameCreatorFilter());
            // Calls on this factory go through LongNameFinderSelector, which decides which
            // component each call resolves.
            container.Register(Component.For<ILongNameSelectorFactory>().AsFactory(configuration =>
                configuration.SelectedWith<LongNameFinderSelector>()));
        }
    }
}
