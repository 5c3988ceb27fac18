/*
 * Registers the competition module's components with Windsor in three steps. First come the typed
 * factories. Then a scan of the assembly holding CompetitionModule registers every class without
 * the POCO view model attribute, and a scan of this installer's assembly registers the classes
 * that carry it. Classes are transient unless a ConfigureFor makes them singletons.
 * Implementations of the two flexible data interfaces and the two clear button view models are
 * also started by the startable facility. AsFactory and Start both rely on Castle's typed factory
 * and startable facilities being on the container.
 */
using Castle.Facilities.Startable;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using MelbeVex.Ui.Competition.Events;
using MelbeVex.Ui.Competition.Navigation;
using MelbeVex.Ui.Competition.ViewModels;
using MelbeVex.Ui.Competition.ViewModels.Schedule;
using MelbeVex.Ui.Competition.ViewModels.Competition;
using MelbeVex.Ui.Competition.ViewModels.Competition.Segments;
using MelbeVex.Ui.Competition.ViewModels.Entry;
using MelbeVex.Ui.Competition.ViewModels.Official;
using MelbeVex.Ui.Competition.ViewModels.StartList;
using MelbeVex.Ui.Competition.Views.Entry;
using MelbeVex.Ui.Infrastructure.Installer;
using ServiceContracts.Events.Segments;

namespace MelbeVex.Ui.Competition.Installer
{
    /// <summary>
    /// Registers the competition module's factories, view models, views and helpers with Windsor.
    /// </summary>
    public class WindsorInstaller : IWindsorInstaller
    {
        /// <summary>
        /// In the first scan, each class is named after its simple type name, so those names must
        /// stay unique across namespaces. Each class is served as itself and as all of its
        /// interfaces. A singleton there, such as EntryPeopleView, is one instance, and its state
        /// is shared by every screen that resolves it. A ConfigureFor given an interface applies to
        /// every class that implements it. In the second scan, property injection of Accreditations
        /// is turned off for five wrappers. Each class there is served only under its default
        /// interfaces, the ones whose names match the class name.
        /// </summary>
        public void Install(IWindsorContainer container, Castle.MicroKernel.SubSystems.Configuration.IConfigurationStore store)
        {
            // AsFactory lets Windsor generate the factory: Create resolves a component, and the
            // void Dispose methods release it.
            container.Register(Component
                .For<ICeremonyWrapperFactory>()
                .AsFactory());
            // Windsor tracks some transients, for instance disposable ones. A tracked transient
            // created through a factory stays held by the container until it is released through
            // that factory.
            container.Register(Component
                .For<ISegmentScheduleWrapperFactory>()
                .AsFactory());
            // Windsor hands the arguments of a factory's create method to the component's
            // constructor by parameter name, so those names have to match the constructor's
            // parameter names.
            container.Register(Component.For<IEntryWrapperFactory>().AsFactory());
            container.Register(Component.For<IEntryListWrapperFactory>().AsFactory());
            container.Register(Component.For<IOfficialWrapperFactory>().AsFactory());
            container.Register(Component.For<ICompetitionOfficialWrapperFactory>().AsFactory());
            container.Register(Component.For<ISegmentOfficialWrapperFactory>().AsFactory());
            container.Register(Component.For<IEntryCoupleWrapperFactory>().AsFactory());
            container.Register(Component.For<IEntryTeamWrapperFactory>().AsFactory());
            container.Register(Component.For<IEntrySynchronizedTeamWrapperFactory>().AsFactory());
            container.Register(Component.For<IStartListCompetitorViewModelFactory>().AsFactory());
            // CompetitionModule receives this factory by property injection and calls its five
            // create methods in Initialize. Without this registration, Windsor would leave that
            // property null.
            container.Register(Component.For<ICompetitionNavigationViewModelFactory>().AsFactory());
            container.Register(Component.For<IParameterWrapperFactory>().AsFactory());
            container.Register(Component.For<IComponentFactorWrapperFactory>().AsFactory());
            container.Register(Component.For<IDeductionFactorWrapperFactory>().AsFactory());
            // As with every factory here, each object it returns is resolved with that component's
            // registered lifestyle, so a singleton comes back as the same instance on every call.
            container.Register(Component.For<ISetupWrapperFactory>().AsFactory());
            
            // Only types without the POCO view model attribute; the registration at 82 takes the
            // rest, so no type is registered twice.
            container.Register(Classes
                .FromAssemblyContaining<CompetitionModule>()
                .Where(type => !AttributeHelper.HasAttribute(type, typeof(DevExpress.Mvvm.DataAnnotations.POCOViewModelAttribute)))
                .Configure(registration => registration.Named(registration.Implementation.Name))
                .ConfigureFor<StartListViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<EntryMainViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<EntryPeopleView>(registration => registration.LifestyleSingleton())
                .ConfigureFor<EntryPeopleViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<EntryCoupleView>(registration => registration.LifestyleSingleton())
                .ConfigureFor<EntryCoupleViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<EntrySynchronizedTeamsView>(registration => registration.LifestyleSingleton())
                .ConfigureFor<EntrySynchronizedTeamsViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<EntryTeamView>(registration => registration.LifestyleSingleton())
                .ConfigureFor<EntryTeamViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<EntryTeamCategoryView>(registration => registration.LifestyleSingleton())
                .ConfigureFor<EntryTeamCategoryViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<EntryGlobalActionsViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<CompetitionHelper>(registration => registration.LifestyleSingleton())
                .ConfigureFor<CompetitionViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<CompetitionGlobalActionsViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<FlexibleSegmentGlobalActionsViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<FlexibleCompetitionGlobalActionsViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<CompetitionCategoryViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<SegmentOfficialViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<OfficialGlobalActionsViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<IFlexibleSegmentDataViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<IFlexibleCompetitionDataViewModel>(registration => registration.LifestyleSingleton().Start())
                // Started with the container so they follow the tree before their buttons are shown.
                .ConfigureFor<ClearCompetitionButtonViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<ClearSegmentButtonViewModel>(registration => registration.LifestyleSingleton().Start())
                .WithServiceSelf()
                .WithServiceAllInterfaces()
                .LifestyleTransient()
            );


            // POCO view models are built by PocoViewModelActivator rather than by calling the
            // constructor directly.
            container.Register(Classes.FromThisAssembly()
                .Where(type => AttributeHelper.HasAttribute(type, typeof(DevExpress.Mvvm.DataAnnotations.POCOViewModelAttribute)))
                .ConfigureFor<EntryWrapper>(registration => registration.PropertiesIgnore(info => info.Name.Equals("Accreditations")))
                .ConfigureFor<EntryCoupleWrapper>(registration => registration.PropertiesIgnore(info => info.Name.Equals("Accreditations")))
                .ConfigureFor<EntrySynchronizedTeamWrapper>(registration => registration.PropertiesIgnore(info => info.Name.Equals("Accreditations")))
                .ConfigureFor<SegmentOfficialWrapper>(registration => registration.PropertiesIgnore(info => info.Name.Equals("Accreditations")))
                .ConfigureFor<CompetitionOfficialWrapper>(registration => registration.PropertiesIgnore(info => info.Name.Equals("Accreditations")))
                .ConfigureFor<CompetitionSegmentViewModel>(registration => registration.LifestyleSingleton())
                .Configure(r => r.Activator<PocoViewModelActivator>())
                .LifestyleTransient()
                .WithServiceDefaultInterfaces());
        }
    }
}
