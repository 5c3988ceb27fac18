/*
 * Answers ASP.NET Core's question of whether a type can be resolved from the Windsor container,
 * used by the framework to decide whether to inject a parameter.
 */
using Castle.Windsor;
using Microsoft.Extensions.DependencyInjection;

namespace MelbeVex.Backend.AutoStart
{
    public class WindsorServiceProviderIsService : IServiceProviderIsService
    {
        WindsorContainer _kernel;

        public WindsorServiceProviderIsService(WindsorContainer container)
        {
            _kernel = container;
        }

        public bool IsService(Type serviceType)
        {
            if (serviceType == null)
                throw new ArgumentNullException(nameof(serviceType));

            // Open generic types can never be resolved directly.
            if (serviceType.IsGenericTypeDefinition)
                return false;

            if (_kernel.Kernel.HasComponent(serviceType))
                return true;

            // For a closed generic like IEnumerable<IFoo> the answer is true even with nothing
            // registered, since a collection can be empty; other closed generics count when their
            // open definition is registered.
            if (serviceType.IsConstructedGenericType)
            {
                var genericDefinition = serviceType.GetGenericTypeDefinition();
                if (genericDefinition != null)
                    return genericDefinition == typeof(IEnumerable<>) || _kernel.Kernel.HasComponent(genericDefinition);
            }

            // These three types are answered true without being registered in the container.
            return serviceType == typeof(IServiceProvider) || serviceType == typeof(IServiceScopeFactory) || serviceType == typeof(IServiceProviderIsService);
        }
    }
}
