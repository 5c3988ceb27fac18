using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using Microsoft.AspNetCore.SignalR;

namespace MelbeVex.Backend.AutoStart
{
    /// <summary>
    /// Hands Windsor components the hub contexts (IHubContext&lt;THub&gt;, IHubContext&lt;THub, T&gt;)
    /// that ASP.NET Core's SignalR holds, the first time a component asks for one.
    /// </summary>
    public class AspNetServicesLoader : ILazyComponentLoader
    {
        private readonly IServiceProvider _services;

        public AspNetServicesLoader(IServiceProvider services)
        {
            _services = services;
        }

        public IRegistration Load(string name, Type service, Arguments arguments)
        {
            if (service == null || !service.IsConstructedGenericType)
            {
                return null;
            }

            var definition = service.GetGenericTypeDefinition();
            if (definition != typeof(IHubContext<>) && definition != typeof(IHubContext<,>))
            {
                return null;
            }

            return Component.For(service)
                .UsingFactoryMethod(() => _services.GetRequiredService(service))
                .LifestyleSingleton();
        }
    }
}
