/*
 * Registers the people module's components with Windsor in three parts: a scan of plain classes,
 * typed factories for the wrapper and navigation types, and a scan of POCO view models built
 * through PocoViewModelActivator. The screen, global-action and editor view models are configured
 * as singletons, so each view bound to one shares its instance. Registrations marked Start are
 * created by the startable facility as soon as their dependencies resolve, not on first request.
 * They and the AsFactory ones need the startable and typed factory facilities added to the
 * container.
 */
using Castle.Facilities.Startable;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using DevExpress.Mvvm.DataAnnotations;
using MelbeVex.Ui.Infrastructure.Installer;
using MelbeVex.Ui.Infrastructure.ViewModels;
using MelbeVex.Ui.People.Navigation;
using MelbeVex.Ui.People.ViewModels;
using MelbeVex.Ui.People.ViewModels.Couples;
using MelbeVex.Ui.People.ViewModels.People;
using MelbeVex.Ui.People.ViewModels.SynchronizedTeams;
using MelbeVex.Ui.People.ViewModels.Teams;
using Component = Castle.MicroKernel.Registration.Component;

namespace MelbeVex.Ui.People.Installer {
    public class WindsorInstaller : IWindsorInstaller
    {
        /// <summary>
        /// Components in the first scan are named after the class's short name, and Windsor rejects
        /// two components with one name, so two classes with the same name in different namespaces
        /// cannot both be registered. In the POCO scan, PersonWrapper and CoupleWrapper have the
        /// listed properties left out of property injection, so the container does not fill
        /// Accreditations, or a couple's Woman, Lady and Man, when it builds them.
        /// </summary>
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Plain classes are registered under their implementation name; POCO view models are
            // left to the second scan because they need their own activator.
            container.Register(Classes.FromAssemblyContaining<PeopleModule>()
                .Where(type => !AttributeHelper.HasAttribute(type, typeof(POCOViewModelAttribute)))
                .Configure(x => x.Named(x.Implementation.Name))
                .ConfigureFor<PeopleViewModel>(r => r.LifestyleSingleton())
                .ConfigureFor<CoupleViewModel>(r => r.LifestyleSingleton())
                .ConfigureFor<TeamsViewModel>(r => r.LifestyleSingleton())
                .ConfigureFor<SynchronizedTeamsViewModel>(r => r.LifestyleSingleton())
                .ConfigureFor<CoupleGlobalActionsViewModel>(r => r.LifestyleSingleton())
                .ConfigureFor<PeopleGlobalActionsViewModel>(r => r.LifestyleSingleton())
                .ConfigureFor<TeamsGlobalActionsViewModel>(r => r.LifestyleSingleton())
                .ConfigureFor<SynchronizedTeamsGlobalActionsViewModel>(r => r.LifestyleSingleton())
                .ConfigureFor<CoachEditViewModel>(r => r.LifestyleSingleton())
                .ConfigureFor<AccreditationViewModel>(r => r.LifestyleSingleton().Start())
                .ConfigureFor<UniversityFieldsViewModel>(r => r.LifestyleSingleton().Start())
                .ConfigureFor<PerformanceDetailsViewModel>(r => r.LifestyleSingleton().Start())
                .ConfigureFor<AdditionalNamesViewModel>(r => r.LifestyleSingleton().Start())
                .WithServiceAllInterfaces()
                .WithServiceSelf()
                .LifestyleTransient());

            // Typed factories get no implementation class: Windsor builds them and resolves the
            // wrappers they return.
            container.Register(
                Component.For<ITeamWrapperFactory>().AsFactory());
            // Arguments passed to a factory method go to the created wrapper's constructor,
            // matched by parameter name.
            container.Register(
                Component.For<IPersonWrapperFactory>().AsFactory());
            container.Register(
                Component.For<ITeamMemberWrapperFactory>().AsFactory());
            container.Register(
                Component.For<ISynchronizedTeamWrapperFactory>().AsFactory());
            container.Register(
                Component.For<IAccreditationWrapperFactory>().AsFactory());
            container.Register(
                Component.For<ICoupleWrapperFactory>().AsFactory());
            // CreatePeople, CreateCouples and the other Create methods PeopleModule calls resolve
            // a component by their return type; only methods whose names start with Get look one
            // up by name.
            container.Register(
                Component.For<IPeopleNavigationViewModelFactory>().AsFactory());
            container.Register(
                Component.For<IRhythmWrapperFactory>().AsFactory());
            // Transient, so every resolve returns a separate instance.
            container.Register(
                 Component.For<DirtyIndicationViewModel>().ImplementedBy<DirtyIndicationViewModel>().LifestyleTransient());

            // POCO view models are created through PocoViewModelActivator and exposed only under
            // their default interfaces.
            container.Register(Classes.FromThisAssembly()
                .Where(type => AttributeHelper.HasAttribute(type, typeof(POCOViewModelAttribute)))
                .ConfigureFor<PersonWrapper>(registration => registration.PropertiesIgnore(info => info.Name.Equals("Accreditations")))
                .ConfigureFor<CoupleWrapper>(registration => registration
                    .PropertiesIgnore(info => info.Name.Equals("Accreditations"))
                    .PropertiesIgnore(info => info.Name.Equals("Woman"))
                    .PropertiesIgnore(info => info.Name.Equals("Lady"))
                    .PropertiesIgnore(info => info.Name.Equals("Man"))
                )
                .Configure(r => r.Activator<PocoViewModelActivator>())
                .ConfigureFor<StatisticViewModel>(registration => registration.LifestyleSingleton().Start())
                .LifestyleTransient().WithServiceDefaultInterfaces());
        }
    }
}
