/*
 * Registers the shared infrastructure that other modules depend on: messaging, exception handling,
 * serialization, and connection and port handlers. It also registers the SignalR pipeline modules
 * that Startup later adds to the hub pipeline. Startup's InitModules runs it through
 * FromAssembly.This(). At the end it points the common service locator at the container.
 */
using AutoMapper.Configuration;
using Castle.Facilities.Startable;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using CommonServiceLocator.WindsorAdapter;
using MelbeVex.Database.Helper;
using MelbeVex.Infrastructure.Common.Connections;
using MelbeVex.Infrastructure.Common.Log;
using MelbeVex.Infrastructure.Common.MainBackup;
using MelbeVex.Infrastructure.ExceptionManagement;
using MelbeVex.RazorEngine;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.ServiceLocation;
using Newtonsoft.Json;
using Prism.Events;
using Castle.Windsor.Installer;
using MelbeVex.Database;
using MelbeVex.Infrastructure.Common;
using MelbeVex.Infrastructure.Extensions;

namespace MelbeVex.Iis.AutoStart
{
    public class WindsorInstaller : IWindsorInstaller
    {
        public void Install(IWindsorContainer container, IConfigurationStore store)
        {
            // Singleton so every publisher and subscriber shares one aggregator.
            container.Register(Component.For<IEventAggregator>().ImplementedBy<EventAggregator>().LifestyleSingleton());


            // Registered as an instance, so the manager is built once, here, at install time.
            container.Register(
                Component.For<ExceptionManager>().Instance(ExceptionManagerConfiguration.CreateExceptionManager()));

            // Sets the serializer's TypeNameHandling property to Auto, so type names are written
            // into JSON where the declared and actual types differ, and are read back when
            // deserializing.
            container.Register(
                Component.For<JsonSerializer>().ImplementedBy<JsonSerializer>().DependsOn(
                    Dependency.OnValue("TypeNameHandling", Newtonsoft.Json.TypeNameHandling.Auto)));

            // Every resolved ConnectionSettingObtainer gets OdfServer as its addressSettingName.
            container.Register(Component.For<IConnectionSettingObtainer>().ImplementedBy<ConnectionSettingObtainer>()
                .DependsOn(Parameter.ForKey("addressSettingName").Eq("OdfServer")).LifestyleTransient());
            // The IsMain value is taken from the IsMain app setting.
            container.Register(Component.For<ITcpClientHandler>().ImplementedBy<TcpClientHandler>()
                .DependsOn(Dependency.OnAppSettingsValue("IsMain", "IsMain")).LifestyleTransient());

            container.Register(Component.For<IComPortHandler>().ImplementedBy<ComPortHandler>()
                .LifestyleTransient());

            container.Register(
                Component.For<IKeepAliveHandler>().ImplementedBy<KeepAliveHandler>().LifestyleTransient());

            // No lifestyle is given, so Windsor's default singleton applies and the hub pipeline
            // gets one shared instance of each module.
            container.Register(
                Component.For<IHubPipelineModule>().ImplementedBy<AuthenticationPipeLineModule>());
            container.Register(
                Component.For<IMainBackupPipeLineModule>().ImplementedBy<MainBackupPipeLineModule>());
            container.Register(
                Component.For<ILogScoringPipeLineModule>().ImplementedBy<LogScoringPipeLineModule>());
            container.Register(
                Component.For<IMainBackupConnector>().ImplementedBy<MainBackupConnector>());
            // Code that uses ServiceLocator.Current is served from this container; the provider
            // builds a new adapter each time it is called.
            ServiceLocator.SetLocatorProvider(() => new WindsorServiceLocator(container));
        }
    }
}
