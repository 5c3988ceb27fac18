/*
 * Lets additional participant handlers be resolved by type from the SimpleInjector container
 * handed to the constructor, without callers holding the container.
 */
using SimpleInjector;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal
{
    /// <summary>
    /// Enables access to the container by the additional handlers
    /// </summary>
    internal class AdditionalHandlerFactory : IAdditionalHandlerFactory
    {
        private readonly Container _container;

        public AdditionalHandlerFactory(Container container)
        {
            _container = container;
        }

        public TAdditionalHandler Get<TAdditionalHandler>() where TAdditionalHandler : class, IAdditionalParticipantHandler
        {
            // SimpleInjector's GetInstance throws if the requested handler type cannot be resolved
            // from the container.
            return _container.GetInstance<TAdditionalHandler>();
        }
    }
}
