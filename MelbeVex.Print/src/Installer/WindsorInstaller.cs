/*
 * Configures the Castle Windsor container for the print assembly. It adds sub-resolvers, registers
 * PrintHub as a singleton and two typed factories, then registers the remaining classes of the
 * assembly by convention. Some convention registrations get their own lifestyle, name or default
 * flag.
 */
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.Print.Reports;
using MelbeVex.Print.Reports.SectionHelper.DataAthlete.CompetitorDataAthlete;
using MelbeVex.Print.Reports.SectionHelper.DataUnits;
using MelbeVex.Print.Reports.SectionHelper.Legend;
using MelbeVex.Print.Reports.SectionHelper.PrintNames;

namespace MelbeVex.Print.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Lets a constructor ask for an array or collection of a service and receive every
            // registered component for it.
            container.Kernel.Resolver.AddSubResolver(new Castle.MicroKernel.Resolvers.SpecializedResolvers.CollectionResolver(container.Kernel));
            container.Register(Component.For<PrintHub>().ImplementedBy<PrintHub>().LifestyleSingleton());
            // Added after the collection resolver, so Windsor consults it second when resolving
            // dependencies.
            container.Kernel.Resolver.AddSubResolver(new OrisSelector(container.Kernel));
           
            container.Register(Component.For<IExportFolderNameCreator>().ImplementedBy<ExportFolderNameCreator>());
      

            // Windsor generates the implementation of this interface at runtime and uses the
            // default typed factory component selection.
            container.Register(Component
                .For<IReportFactory>()
                .AsFactory());

            // Which component each factory method returns is decided by SubClassFactory rather
            // than the default selector.
            container.Register(Component
                .For<ICompetitorDataAthleteFactory>()
                .AsFactory(configuration => configuration.SelectedWith(new SubClassFactory(container.Kernel))));

            container.Register(Component
                .For<IPdfFileNameCreator>()
                .ImplementedBy<PdfFileNameCreator>());

            // PrintHub is excluded because it is registered above as a singleton. Each remaining
            // class is exposed under all its interfaces and its own type. BasicSectionCreator is
            // marked default among components sharing its services. The two caches live one
            // instance per thread. Both name generators get fixed names so they can be picked by
            // name. The final Configure requests a transient lifestyle for each registration.
            container.Register(
                    WindsorExtensions
                    .ClassesFromThisAssembly()
                    .Where(type => typeof(PrintHub) != type)
                    .WithServiceAllInterfaces()
                    .WithServiceSelf()
                    .ConfigureFor<BasicSectionCreator>(registration => { registration.IsDefault(); })
                    .ConfigureFor<LegendTypeCache>(registration => { registration.LifestylePerThread(); })
                    .ConfigureFor<DataUnitCache>(registration => { registration.LifestylePerThread(); })
                    .ConfigureFor<PrintNamesGenerator>(registration => { registration.Named("PrintNamesGenerator"); })
                    .ConfigureFor<CoachNamesGenerator>(registration => { registration.Named("CoachNamesGenerator"); })
                    .Configure(registration => { registration.LifestyleTransient(); }));
        }
    }
}
