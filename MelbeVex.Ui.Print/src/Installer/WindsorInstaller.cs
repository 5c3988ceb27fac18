/*
 * Registers the print module's components with Castle Windsor: four typed factories whose
 * implementations Windsor generates, plus every class in this assembly. Chosen types become
 * singletons, and three of them are also started with the container. All components are named
 * after their implementation class and exposed both by their interfaces and by their own type.
 */
using Castle.Facilities.Startable;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Ui.Infrastructure.Interfaces;
using MelbeVex.Ui.Print.Helper;
using MelbeVex.Ui.Print.Navigation;
using MelbeVex.Ui.Print.PreviewWindow;
using MelbeVex.Ui.Print.ViewModels;

namespace MelbeVex.Ui.Print.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // AsFactory needs only the interface; Windsor builds the factory, so
            // IPrintViewFactory.Create resolves an IPrintView such as PrintWindow.
            container
                .Register(
                    Component.For<IOutputSectionFactory>().AsFactory(),
                    Component.For<IOutputsNavigationViewModelFactory>().AsFactory(),
                    Component.For<IOutputFactory>().AsFactory(),
                    Component.For<IPrintViewFactory>().AsFactory(),
                    Classes.FromThisAssembly().Pick()
                        .ConfigureFor<OutputsViewModel>(registration => registration.LifestyleSingleton().Start())
                        .ConfigureFor<PrintPreviewPdfViewModel>(registration => registration.LifestyleSingleton())
                        .ConfigureFor<PrintListener>(registration => registration.Start().LifestyleSingleton())
                        .ConfigureFor<PdfResultHandler>(registration => registration.LifestyleSingleton().Start())
                        .Configure(registration => registration.Named(registration.Implementation.Name))
                        .ConfigureFor<IPdfPrintDistribution>(registration => registration.LifestyleSingleton())
                        .WithServiceAllInterfaces()
                        .WithServiceSelf()
                        .LifestyleTransient()
                );
        }
    }
}
