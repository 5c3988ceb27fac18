/*
 * Registers this assembly's components with the Castle Windsor container. The scoreboard control
 * hub is a singleton available both as its own type and as IScoreBoardControlHub. The pages
 * factory is an interface whose implementation is generated by Windsor. Then every class in the
 * assembly is registered in turn by broad scans: first under all its interfaces with its class
 * name as component name, then SignalR hubs as singletons, then the rest with a start step for
 * MessageListener and fixed names for the names generator and expression analyzer.
 */
using Castle.Facilities.Startable;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.FederationScoreBoard.Handling;
using MelbeVex.FederationScoreBoard.Helper;
using MelbeVex.FederationScoreBoard.Models;
using MelbeVex.Infrastructure.Extensions;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts.ScoreBoard;



namespace MelbeVex.FederationScoreBoard.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<FederationScoreBoardControlHub, IScoreBoardControlHub>()
                .ImplementedBy<FederationScoreBoardControlHub>()
                .LifestyleSingleton());

            // AsFactory has Windsor generate the factory implementation, which needs the typed
            // factory facility to be added to the container.
            container.Register(Component.For<IScoreboardPagesFactory>().AsFactory());

            // Each class is named by its simple class name, so two classes with the same name in
            // different namespaces would clash.
            container.Register(WindsorExtensions.ClassesFromThisAssembly().Pick().WithServiceAllInterfaces().Configure(registration => registration.Named(registration.Implementation.Name).LifestyleTransient()));

            // --- Hack Begin
            // activate SignalizR hubs statically
            container.Register(WindsorExtensions.ClassesFromThisAssembly()
                .Where(type => type.BaseType == typeof(Hub))
                .WithServiceAllInterfaces()
                .WithServiceSelf()
                .WithServiceBase()
                .Configure(registration => registration.LifestyleSingleton()));
            // --- Hack End

            container.Register(WindsorExtensions.ClassesFromThisAssembly().Where(type => type.BaseType != typeof(Hub))
                .ConfigureFor<MessageListener>(registration => registration.Start())
                .WithServiceAllInterfaces()
                .ConfigureFor<ScoreboardNamesGenerator>(registration => registration.Named(nameof(ScoreboardNamesGenerator)))
                .ConfigureFor<ScoreboardNameExpressionAnalyzer>(registration => registration.Named(nameof(ScoreboardNameExpressionAnalyzer)))
                .LifestyleSingleton()
                .Configure(registration => registration.LifestyleTransient()));
        }
    }
}
