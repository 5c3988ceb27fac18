/*
 * Registers the feed's components in a Castle Windsor container. The SignalR hub is added first as
 * a singleton under two services. Named cumulative providers and typed factories follow, and a
 * final scan registers the rest of the assembly under all their interfaces.
 */
using Castle.Facilities.TypedFactory;
using Castle.Facilities.Startable;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.TimingScoringFeed.Handling;
using MelbeVex.TimingScoringFeed.Bus;
using MelbeVex.TimingScoringFeed.Helper;
using ServiceContracts.TimingScoringFeed;

namespace MelbeVex.TimingScoringFeed.Installer;

public class WindsorInstaller : IWindsorInstaller
{
    #region IWindsorInstaller Members

    public void Install(IWindsorContainer container, IConfigurationStore store)
    {
        //register signal r singleton hub 
        container.Register(Component
            .For<TimingScoringFeedHub, ITimingScoringFeedHub>()
            .ImplementedBy<TimingScoringFeedHub>()
            .LifestyleSingleton());

        // Cumulative providers (use factory interface registered by TypedFactory facility)
        container.Register(Component.For<ITsfResultStatusCumulative>().ImplementedBy<TsfResultStatusCumulativeTeam>().Named("TsfResultStatusCumulativeTeam").LifestyleTransient());
        // Both providers share one service, so the names let a factory pick one; a plain resolve
        // of the interface returns the first registration, the Team one.
        container.Register(Component.For<ITsfResultStatusCumulative>().ImplementedBy<TsfResultStatusCumulativeNonTeam>().Named("TsfResultStatusCumulativeNonTeam").LifestyleTransient());
        // AsFactory makes Windsor generate the factory implementation, which needs the
        // TypedFactory facility on the container.
        container.Register(
            Component.For<ITsfLivePublisherFactory>().AsFactory()
            );
        container.Register(Component.For<ITsfResultStatusCumulativeFactory>().AsFactory());


        // The Where check skips classes whose direct base is the SignalR Hub, so the hub
        // registered above is not registered again as transient.
        container.Register(
            WindsorExtensions.ClassesFromThisAssembly()
                .Where(type => type.BaseType != typeof(Microsoft.AspNetCore.SignalR.Hub))
                .ConfigureFor<MessageListener>(registration => registration.LifestyleSingleton().Start()) 
                .WithServiceAllInterfaces()
                .ConfigureFor<BusWrapper>(registration => registration.LifestyleSingleton())
                .Configure(registration => registration.LifestyleTransient())
            );
    }

    #endregion

}
