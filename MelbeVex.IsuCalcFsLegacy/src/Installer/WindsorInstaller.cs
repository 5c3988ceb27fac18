/*
 * Registers the hub with Windsor as a singleton under both its own type and IIsuCalcFsLegacy. It
 * also registers the types from WindsorExtensions.ClassesFromThisAssembly, except those deriving
 * directly from Hub, as transient services for all their interfaces, each named after its class.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using MelbeVex.Infrastructure.Extensions;
using Microsoft.AspNetCore.SignalR;
using ServiceContracts.IsuCalcFsLegacy;

namespace MelbeVex.IsuCalcFsLegacy.Installer
{
  public class WindsorInstaller : IWindsorInstaller
  {
    public void Install(IWindsorContainer container, IConfigurationStore store)
    {
      container.Register(
        Component.For<IsuCalcFsLegacyHub, IIsuCalcFsLegacy>().ImplementedBy<IsuCalcFsLegacyHub>().
          LifestyleSingleton());
      container.Register(
        WindsorExtensions.ClassesFromThisAssembly().Where(type => typeof (IIsuCalcFsLegacy) != type && typeof (Hub) != type.BaseType)
          .WithServiceAllInterfaces().Configure(registration => registration.Named(registration.Implementation.Name).
            LifestyleTransient()));
    }
  }
}
