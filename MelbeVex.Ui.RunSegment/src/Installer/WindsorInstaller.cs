/*
 * Registers the run-segment UI components with a Castle Windsor container. Two interfaces become
 * typed factories that the container implements itself. Every class in the assembly is registered
 * under its own class name and exposed as itself and as each of its interfaces. A listed set of
 * view models is made singleton, most of them started eagerly. LiveHandler is registered twice,
 * and each registration is wired to a different named hub proxy.
 */
using Castle.Facilities.Startable;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Ui.Infrastructure.Interfaces;
using MelbeVex.Ui.RunSegment.Navigation;
using MelbeVex.Ui.RunSegment.ViewModels;
using MelbeVex.Ui.RunSegment.ViewModels.JudgesDetails;
using MelbeVex.Ui.RunSegment.ViewModels.Result;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.RunSegment.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        #region IWindsorInstaller Members

        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // No class implements this interface; Windsor generates one that resolves a
            // ClockWrapper for Create and releases the instance passed to the void Dispose method.
            container.Register(Component.For<IClockWrapperFactory>().AsFactory());

            // Each class found is registered under its simple class name, for example LiveHandler
            // under "LiveHandler", so the second LiveHandler registration below needs the distinct
            // name OdfLiveHandler.
            container.Register(Classes.FromThisAssembly()
                .Pick()
                .Configure(registration => registration.Named(registration.Implementation.Name))
                .ConfigureFor<RunSegmentClocksViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<RunSegmentScoreViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<JudgesDetailsCompleteViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<JudgesScoredViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<DeductionDetailsViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<BonusDetailsViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<TechnicalPanelDetailsViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<RankingContainerViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<RunSegmentRankingViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<RunSegmentTeamRankingViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<RunSegmentControlViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<RunSegmentStartListViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<RunSegmentMainViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<PreSegmentViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<PostSegmentViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<ViewModels.WarmupGroup.WarmupGroupViewModel>(registration => registration.LifestyleSingleton())
                .ConfigureFor<RunSegmentInitDevicesViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<RunSegmentSendTeamIntermediateResultViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<RunSegmentSendIntermediateResultViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<RunSegmentRuleInfoViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<RunSegmentSendLockViewModel>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<LiveHandler>(registration => registration.DependsOn(Dependency.OnComponent(typeof(IHubProxy), "LiveHub")))
                .WithServiceAllInterfaces()
                .WithServiceSelf()
                .LifestyleTransient());

            container.Register(Component.For<IRunSegmentNavigationViewModelFactory>().AsFactory());
            // A second LiveHandler component for ILiveHandler, bound to the OdfHub proxy; an
            // unnamed ILiveHandler request returns the scanned LiveHandler, because Windsor serves
            // the first registration, so this one must be requested by name.
            container.Register(Component.For<ILiveHandler>()
                .ImplementedBy<LiveHandler>()
                .Named("OdfLiveHandler")
                .DependsOn(Dependency.OnComponent(typeof(IHubProxy), "OdfHub")));
        }
        #endregion
    }
}
