/*
 * Builds the connection to the backend and puts it into the Windsor container: one ServiceFactory
 * as a singleton, plus one IHubProxy per hub that factory reports, each registered under its hub
 * name. RegisterAndStartHubConnections picks the address, creates and registers the factory, then
 * hands it to RegisterHubProxy. The container must already hold IConfigurationWrapper and
 * ILoggerProvider, because both are resolved here.
 */
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.SubSystems.Configuration;
using Castle.Windsor;
using Castle.Windsor.Configuration.Interpreters;
using Microsoft.AspNetCore.SignalR.Client;
using Infra = MelbeVex.Ui.Infrastructure.Config;
using MelbeVex.Ui.Infrastructure.Config;
using MelbeVex.Ui.Infrastructure.ViewModels;
using Microsoft.Extensions.Logging;
using Prism.Logging;
using ServiceContracts.SignalR;

namespace MelbeVex.Ui.Shell.Helper
{
    public class ConfigurationHelper : IConfigurationHelper
    {
        /// <summary>
        /// Passed to the ServiceFactory constructor next to the "UI" argument.
        /// </summary>
        public const string SHELL_CONNECTION_IDENTIFIER = "Backend";

        private readonly IWindsorContainer _windsorContainer;

        public ConfigurationHelper(IWindsorContainer windsorContainer)
        {
            _windsorContainer = windsorContainer;
        }


        public void RegisterAndStartHubConnections()
        {

            var configurationWrapper = _windsorContainer.Resolve<IConfigurationWrapper>();
            var defaultConnection    = configurationWrapper.GetUiSettings().FsManagerAddress;
            var currentConnection    = configurationWrapper.GetCurrentConnection();
            if (!string.IsNullOrEmpty(currentConnection))
            {
                defaultConnection = currentConnection;
            }
            var serviceFactory = new ServiceFactory(_windsorContainer.Resolve<ILoggerProvider>(), $"http://{defaultConnection}", "UI", SHELL_CONNECTION_IDENTIFIER, false);
            // Registered as an instance, so every resolve of IServiceFactory returns this same
            // factory, which also created the proxies below.
            _windsorContainer.Register(Component.For<IServiceFactory>().Instance(serviceFactory).LifestyleSingleton());

            RegisterHubProxy(serviceFactory);
        }

        private void RegisterHubProxy(IServiceFactory serviceFactory)
        {
            var availableHubNames = serviceFactory.GetAvailableHubNames();
            foreach (var hubName in availableHubNames)
            {
                var hubProxy = serviceFactory.GetOrCreate(hubName);
                // Proxies are told apart only by name, so consumers must resolve IHubProxy by hub
                // name. A name returned twice would clash with the first registration of that name
                // in Windsor.
                _windsorContainer.Register(Component.For<IHubProxy>().Instance(hubProxy).Named(hubName));
            }
        }
    }
}
