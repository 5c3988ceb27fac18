/*
 * Registers the run-segment services with Windsor: SignalR hubs as singletons, the workflow state
 * machine, typed factories, and every other class in the assembly under all its interfaces. The
 * two rule selectors are wired into ISegmentRuleFactory and IDeductionFactory. The final bulk
 * registration names each ISegmentRule and IDeduction after its class, and that name is what those
 * selectors return.
 */
using Appccelerate.StateMachine;
using Castle.Facilities.Startable;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Lifestyle;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Clock;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.Infrastructure.Workflow;
using MelbeVex.RunSegment.Clock;
using MelbeVex.RunSegment.DtoConverter;
using MelbeVex.RunSegment.Expert.Judges;
using MelbeVex.RunSegment.Helpers;
using MelbeVex.RunSegment.LiveHandling;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts.Publisher;

namespace MelbeVex.RunSegment.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component.For<LiveHub, ILive>()
                    .ImplementedBy<LiveHub>()
                    .LifestyleSingleton()
                    .OnCreate(hubInstance =>
                    {
                        // Each time the singleton LiveHub is created, it is passed to the clock
                        // manager. Only the concrete ClockManager exposes this property, so any
                        // other IClockManager implementation is left untouched.
                        if (container.Resolve<IClockManager>() is ClockManager clockManager)
                        {
                            clockManager.LiveHub = hubInstance;
                        }
                    }));

            // Classes deriving directly from Hub can be resolved as themselves, as their base type
            // or as any of their interfaces, and all of these share one instance.
            container.Register(WindsorExtensions.ClassesFromThisAssembly().Where(type => type.BaseType == typeof(Hub))
                .WithServiceAllInterfaces()
                .WithServiceSelf()
                .WithServiceBase()
                .Configure(registration => registration.LifestyleSingleton())
            );

            // No lifestyle is set here, so Windsor's default lifestyle, singleton, applies.
            container.Register(
                Component.For<IStateMachine<States, Actions>>().ImplementedBy<PassiveStateMachine<States, Actions>>());

            container.Register(Component.For<ILiveMessageCreatorFactory>().AsFactory());
            container.Register(Component.For<ICategoryRuleFactory>().AsFactory());

            // The selectors must be components so that SelectedWith can resolve them with the
            // kernel and mapper injected. The transient lifestyle creates a new selector instance
            // for each resolution.
            container.Register(Component.For<SegmentRuleFactoryComponentSelector>().LifestyleTransient());
            container.Register(Component.For<DeductionRuleFactoryComponentSelector>().LifestyleTransient());

            container.Register(Component.For<ISegmentRuleFactory>().AsFactory(c => c.SelectedWith<SegmentRuleFactoryComponentSelector>()));
            container.Register(Component.For<IDeductionFactory>().AsFactory(c => c.SelectedWith<DeductionRuleFactoryComponentSelector>()));

            container.Register(Component.For<ScoringLockedExtension>().LifestyleSingleton());

            // Hub-derived classes are excluded so they are not registered a second time as
            // transient. ClockManager, ConnectionHandling and MessageDistributor are singletons
            // that Windsor starts through the startable facility, and ClockManager is the default
            // for its services.
            container.Register(WindsorExtensions.ClassesFromThisAssembly().Where(type => type.BaseType != typeof(Hub) && type.BaseType != typeof(Hub<>))
                .ConfigureFor<ClockManager>(registration => registration.LifestyleSingleton().Start().IsDefault())
                .ConfigureFor<StateMachine>(registration => registration.LifestyleSingleton())
                .ConfigureFor<RunSegmentCache>(registration => registration.LifestyleSingleton())
                .WithServiceAllInterfaces()
                .ConfigureFor<ConnectionHandling>(registration => registration.LifestyleSingleton().Start())
                .ConfigureFor<MessageDistributor>(registration => registration.LifestyleSingleton().Start())
                .Configure(registration => registration.LifestyleTransient())
                
                .ConfigureFor<ISegmentRule>(registration => registration.Named(registration.Implementation.Name).LifestyleTransient())
                .ConfigureFor<IDeduction>(registration => registration.Named(registration.Implementation.Name).LifestyleTransient())
                );
        }
    }
}
