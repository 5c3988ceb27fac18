/*
 * Registers every class in this assembly with a Castle Windsor container in two passes, split on
 * whether the type carries POCOViewModelAttribute, so each class is picked up by exactly one pass.
 * Ordinary classes are exposed as themselves and as all their interfaces, while POCO view models
 * are exposed through their default interfaces and built by PocoViewModelActivator. Several view
 * models are marked as started singletons, which relies on the Startable facility being added to
 * the container.
 */
using Castle.Facilities.Startable;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using DevExpress.Mvvm.DataAnnotations;
using MelbeVex.Ui.Infrastructure.Installer;
using MelbeVex.Ui.Scoreboard.ViewModels.Buttons;
using MelbeVex.Ui.Scoreboard.ViewModels.General;
using MelbeVex.Ui.Scoreboard.ViewModels.PostSegment;
using MelbeVex.Ui.Scoreboard.ViewModels.PreSegment;
using MelbeVex.Ui.Scoreboard.ViewModels.RunSegment;

namespace MelbeVex.Ui.Scoreboard.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Each component is named after its class's short name, so two classes with the same
            // name in different namespaces would collide, and Windsor rejects duplicate component
            // names. The listed send view models are set to singleton with Start(), so they are
            // created eagerly once their dependencies can be resolved rather than on first
            // resolve.
            container.Register(Classes.FromThisAssembly()
                                    .Where(type => !(AttributeHelper.HasAttribute(type, typeof(POCOViewModelAttribute))))
                                    .Configure(registration => registration.Named(registration.Implementation.Name))
                                    .ConfigureFor<SendOfficialViewModel>(registration => registration.LifestyleSingleton().Start())
                                    .ConfigureFor<SendWarmupGroupViewModel>(registration => registration.LifestyleSingleton().Start())
                                    .ConfigureFor<SendCompetitorViewModel>(registration => registration.LifestyleSingleton().Start())
                                    .ConfigureFor<RunSegmentSendCurrentResultViewModel>(registration => registration.LifestyleSingleton().Start())
                                    .ConfigureFor<RunSegmentSendCurrentTeamResultViewModel>(registration => registration.LifestyleSingleton().Start())
                                    .ConfigureFor<PostSegmentSendMedalViewModel>(registration => registration.LifestyleSingleton().Start())
                                    .ConfigureFor<PostSegmentSendTeamMemberViewModel>(registration => registration.LifestyleSingleton().Start())
                                    .ConfigureFor<PostSegmentSendPodiumViewModel>(registration => registration.LifestyleSingleton().Start())
                                    .ConfigureFor<PostSegmentSendVictoryTitleViewModel>(registration => registration.LifestyleSingleton().Start())
                                    .WithServiceAllInterfaces()
                                    .WithServiceSelf()
                                    .LifestyleTransient());

            container.Register(
                Classes.FromThisAssembly()
                        .Where(type => AttributeHelper.HasAttribute(type, typeof(POCOViewModelAttribute)))
                        .ConfigureFor<ScoreBoardAutomaticScreen>(registration => registration.LifestyleSingleton().Start())
                        .Configure(r => r.Activator<PocoViewModelActivator>())
                        .LifestyleTransient()
                        .WithServiceDefaultInterfaces()
                        );
        }
    }
}
