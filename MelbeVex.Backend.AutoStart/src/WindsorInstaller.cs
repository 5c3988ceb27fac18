/*
 * Registers the backend's shared services in the Windsor container and then points the static
 * CommonServiceLocator at that container, so code resolving through the locator sees the same
 * registrations. Components without an explicit lifestyle use Windsor's default singleton
 * lifestyle; the connection, port and keep-alive handlers are transient and get a new instance per
 * resolve.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CommonServiceLocator;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.MainBackup;
using Newtonsoft.Json;
using Prism.Events;

namespace MelbeVex.Backend.AutoStart
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            container.Register(
                Component.For<IEventAggregator>()
                    .ImplementedBy<EventAggregator>()
                    .LifestyleSingleton()
            );

            // DependsOn sets the serializer's TypeNameHandling to Auto, so type names are written
            // only where the declared type differs from the actual one.
            container.Register(
                Component.For<JsonSerializer>()
                    .ImplementedBy<JsonSerializer>()
                    .DependsOn(Dependency.OnValue("TypeNameHandling", TypeNameHandling.Auto))
            );

            // Each resolved instance receives "OdfServer" as its addressSettingName argument.
            container.Register(
                Component.For<IConnectionSettingObtainer>()
                    .ImplementedBy<ConnectionSettingObtainer>()
                    .DependsOn(Parameter.ForKey("addressSettingName").Eq("OdfServer"))
                    .LifestyleTransient()
            );

            container.Register(
                Component.For<ITcpClientHandler>()
                    .ImplementedBy<TcpClientHandler>()
                    .DynamicParameters((kernel, dict) =>
                    {
                        var config = kernel.Resolve<IConfigurationHelper>();
                        dict["IsMain"] = config.GetAppSettings("IsMain");
                    })
                    .LifestyleTransient()
            );

            container.Register(
                Component.For<IComPortHandler>()
                    .ImplementedBy<ComPortHandler>()
                    .LifestyleTransient()
            );

            container.Register(
                Component.For<IKeepAliveHandler>()
                    .ImplementedBy<KeepAliveHandler>()
                    .LifestyleTransient()
            );

            container.Register(
                Component.For<IMainBackupConnector>()
                    .ImplementedBy<MainBackupConnector>()
            );

            // Done last so the locator never serves a container missing these registrations.
            ServiceLocator.SetLocatorProvider(() => new WindsorServiceLocator(container));
        }
    }
}
