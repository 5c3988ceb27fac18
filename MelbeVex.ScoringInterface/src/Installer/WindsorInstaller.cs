/*
 * Registers the scoring interface's components with Castle Windsor: two typed factories, a
 * singleton service, a transient SignalR hub, and the assembly's remaining classes under all their
 * interfaces.
 */
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.ScoringInterface.Helpers;
using MelbeVex.ScoringInterface.Interfaces;
using MelbeVex.Infrastructure.Extensions;
using Microsoft.AspNetCore.SignalR;
using DradeZa.FigureSkating.Scoring.ServiceContracts;
using ServiceContracts.ScoringInterface;

namespace MelbeVex.ScoringInterface.Installer
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(Component.For<IScoringUnitInfosFactory>().AsFactory());
            container.Register(Component.For<ScoringInterfaceService, IScoringInterfaceService>().ImplementedBy<ScoringInterfaceService>().LifestyleSingleton());
            container.Register(Component.For<ScoringInterfaceHub, IScoringServer>().ImplementedBy<ScoringInterfaceHub>().LifestyleTransient());

            // Each call on this factory resolves by the name ScoringNameSelector via
            // ScoringNameFinderSelector, so an IScoringNameSelector class must carry that name
            // below.
            container.Register(
                Component.For<IScoringNameSelectorFactory>().AsFactory(configuration => configuration.SelectedWith<ScoringNameFinderSelector>()));

            // Only a direct base of Hub or Hub<> is excluded, which keeps the hub from being
            // registered twice; IScoringNameSelector implementations are named by their class
            // name, and all are transient.
            container.Register(
                WindsorExtensions.ClassesFromThisAssembly().Where(type => type.BaseType != typeof(Hub) && type.BaseType != typeof(Hub<>)).WithServiceAllInterfaces()
                    .ConfigureFor<IScoringNameSelector>(registration => registration.Named(registration.Implementation.Name)).Configure(registration => registration.LifestyleTransient()));
        }
    }
}
