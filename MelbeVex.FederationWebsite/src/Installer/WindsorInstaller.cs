/*
 * Registers the website components with Windsor. The hub is a singleton exposed as itself,
 * IWebsiteHub and IHub. Classes from the assembly follow as transient services under all their
 * interfaces. MessageListener is started on registration, so its subscriptions are live without
 * anyone resolving it.
 */
using Castle.Facilities.Startable;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.FederationWebsite.Handling;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using ServiceContracts.Website;

namespace MelbeVex.FederationWebsite.Installer
{
  public class WindsorInstaller : IWindsorInstaller
  {
    public void Install(IWindsorContainer container, IConfigurationStore store)
    {
      container.Register(Component.For<FederationWebsiteHub, IWebsiteHub, IHub>()
          .ImplementedBy<FederationWebsiteHub>()
          .LifestyleSingleton());
      container.Register(Classes
          .FromThisAssembly()
                .Where(type => typeof(IWebsiteHub) != type)
        .WithServiceAllInterfaces()
        .Configure(registration =>
        {
          // Each component is named after its class name.
          registration.Named(registration.Implementation.Name);
          registration.LifestyleTransient();
        })
        );

      container.Register(Classes
        .FromThisAssembly()
        .Where(type => typeof (Hub) != type.BaseType)
        .ConfigureFor<MessageListener>(registration => registration.Start())
        .WithServiceAllInterfaces()
        .Configure(registration =>
        {
          registration.LifestyleTransient();
        })
        );
    }
  }
}
