/*
 * Registers the scoreboard components with the Windsor container. The two hubs are registered
 * first as singletons, each resolvable by its class and its interface. Every other class from this
 * assembly is then registered under all of its interfaces.
 */
using Castle.Facilities.Startable;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.ScoreBoard.Handling;
using MelbeVex.ScoreBoard.Helper;
using ServiceContracts.ScoreBoard;
using Microsoft.AspNetCore.SignalR;

namespace MelbeVex.ScoreBoard.Installer;

public class WindsorInstaller : IWindsorInstaller
{
    #region Implementation of IWindsorInstaller

    public void Install(IWindsorContainer container, IConfigurationStore store)
    {
        //Register ScoreBoardHub
        container.Register(
            Component.For<ScoreBoardHub, IScoreBoardHub>().ImplementedBy<ScoreBoardHub>()
                .LifestyleSingleton());

        container.Register(
            Component.For<OlympicScoreBoardControlHub, IScoreBoardControlHub>().ImplementedBy<OlympicScoreBoardControlHub>()
                .LifestyleSingleton());
        
        // Register all classes that implements at least one interface
        container.Register(
            WindsorExtensions.ClassesFromThisAssembly()
                .Where(type => !typeof(Hub).IsAssignableFrom(type))
                .ConfigureFor<MessageListener>(r => r.Start().LifestyleSingleton())
                .WithServiceAllInterfaces()
                .ConfigureFor<ScoreboardNamesGenerator>(r => r.Named("ScoreboardNamesGenerator"))
                .ConfigureFor<ScoreboardNameExpressionAnalyzer>(r => r.Named("ScoreboardNameExpressionAnalyzer"))
                .LifestyleSingleton()
                .Configure(l => l.LifestyleTransient()));
    }

    #endregion
}
