/*
 * Registers the expert components with Castle Windsor: three typed factories, one singleton hub
 * and the rest of the assembly's classes by convention.
 */
using Castle.Facilities.Startable;
using Castle.Facilities.TypedFactory;
using Castle.Windsor;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using MelbeVex.ExpertLegacy.Interfaces;
using ExpertLegacyServer = ServiceContracts.ExpertLegacy.IExpertLegacy;
using MelbeVex.Infrastructure.Extensions;

namespace MelbeVex.ExpertLegacy.Installer
{
  public class WindsorInstaller : IWindsorInstaller
  {
    public void Install(IWindsorContainer container, IConfigurationStore store)
    {
      // AsFactory makes the container supply the implementation; under Castle's typed-factory
      // convention Create resolves a component and the void Dispose releases it.
      container.Register(Component.For<IJudgesInputFactory>().AsFactory());
      container.Register(Component.For<ITechnicalPanelInputFactory>().AsFactory());
      container.Register(Component.For<IExpertUnitInfosFactory>().AsFactory());
      // One singleton serves both the hub type and the server contract, so either resolves to the
      // same instance.
      container.Register(Component.For<ExpertLegacyHub, ExpertLegacyServer>().ImplementedBy<ExpertLegacyHub>().LifestyleSingleton()
      );
      container.Register(WindsorExtensions.ClassesFromThisAssembly()
                                .Where(type => typeof(ExpertLegacyServer) != type)
                                .ConfigureFor<ExpertMessageSerializer>(r => r.LifestyleSingleton().Start())
                                .ConfigureFor<ExpertTcpClient>(r => r.LifestyleSingleton().Start())
                                .WithServiceAllInterfaces().Configure(r => r.Named(r.Implementation.Name).LifestyleTransient()));
    }
  }
}
