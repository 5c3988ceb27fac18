using Castle.Windsor;
using Microsoft.AspNetCore.SignalR;

namespace MelbeVex.Backend.AutoStart
{
    /// <summary>
    /// Lets SignalR take its hubs from the Windsor container; a hub that no installer registered
    /// is built by SignalR's own rules and disposed after the call.
    /// </summary>
    public class WindsorHubActivator<THub> : IHubActivator<THub> where THub : Hub
    {
        private readonly IWindsorContainer _container;
        private readonly WindsorServiceProviderIsService _isService;
        private readonly IServiceProvider _serviceProvider;

        public WindsorHubActivator(IWindsorContainer container, WindsorServiceProviderIsService isService, IServiceProvider serviceProvider)
        {
            _container = container;
            _isService = isService;
            _serviceProvider = serviceProvider;
        }

        public THub Create()
        {
            return _isService.IsService(typeof(THub))
                ? _container.Resolve<THub>()
                : ActivatorUtilities.CreateInstance<THub>(_serviceProvider);
        }

        public void Release(THub hub)
        {
            if (_isService.IsService(typeof(THub)))
            {
                _container.Release(hub);
            }
            else
            {
                hub.Dispose();
            }
        }
    }
}
