/*
 * Registers the classes of this assembly with the Castle Windsor container in two groups, split on
 * whether a type carries DevExpress's POCOViewModelAttribute. Plain classes are exposed under all
 * their interfaces and their own type. Attributed POCO view models are exposed under their default
 * interfaces and are built by PocoViewModelActivator. In both groups, selected view models are
 * marked with Start() and a singleton lifestyle, and a transient lifestyle is set for the whole
 * descriptor.
 */
using Castle.Facilities.Startable;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using DevExpress.Mvvm.DataAnnotations;
using MelbeVex.Ui.Infrastructure.Installer;
using MelbeVex.Ui.Television.ViewModels.Buttons;
using MelbeVex.Ui.Television.ViewModels.General;
using MelbeVex.Ui.Television.ViewModels.PostSegment;
using MelbeVex.Ui.Television.ViewModels.PreSegment;
using MelbeVex.Ui.Television.ViewModels.RunSegment;
using System;

namespace MelbeVex.Ui.Television.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Each component is named after its implementation's simple class name, so two classes
            // with the same name in different namespaces would clash as duplicate component names.
            // The listed television send view models are marked as startable singletons.
            container.Register(
                Classes.FromThisAssembly()
                    .Where(type => !AttributeHelper.HasAttribute(type, typeof(POCOViewModelAttribute)))
                    .Configure(registration => registration.Named(registration.Implementation.Name))
                    .ConfigureFor<TvSendTopXViewModel>(registration => registration.Start().LifestyleSingleton())
                    .ConfigureFor<TvSendCompetitorViewModel>(registration => registration.Start().LifestyleSingleton())
                    .ConfigureFor<TvSendOfficialViewModel>(registration => registration.Start().LifestyleSingleton())
                    .ConfigureFor<TvSendSegmentTitleViewModel>(registration=>registration.Start().LifestyleSingleton())
                    .ConfigureFor<TvSendCurrentResultViewModel>(registration=>registration.Start().LifestyleSingleton())
                    .ConfigureFor<TvRunSegmentSendCurrentResultViewModel>(registration=>registration.Start().LifestyleSingleton())
                    .ConfigureFor<TvRunSegmentSendCurrentTeamResultViewModel>(registration=>registration.Start().LifestyleSingleton())
                    .ConfigureFor<TvSendWarmupGroupViewModel>(registration=>registration.Start().LifestyleSingleton())
                    .ConfigureFor<TvSendMedalViewModel>(registration => registration.Start().LifestyleSingleton())
                    .WithServiceAllInterfaces()
                    .WithServiceSelf()
                    .LifestyleTransient());

            // This Where filter is the exact negation of the first group's, so no class is picked
            // up by both registrations. The activator override applies to every type in this
            // group.
            container.Register(
                Classes.FromThisAssembly()
                    .Where(type => AttributeHelper.HasAttribute(type, typeof(POCOViewModelAttribute)))
                    .ConfigureFor<TelevisionAutomaticScreen>(registration => registration.Start().LifestyleSingleton())
                    .Configure(r => r.Activator<PocoViewModelActivator>())
                    .LifestyleTransient()
                    .WithServiceDefaultInterfaces());
        }
    }
}
