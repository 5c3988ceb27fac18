/*
 * Gives callers a hub manager resolved from the container on each Create call. This keeps the
 * choice of implementation and lifestyle in the container registrations.
 */
namespace DradeZa.Feed.Publisher.Api.InternalServices
{
    using EnsureThat;
    using SimpleInjector;
    using DradeZa.Feed.Publisher.Infrastructure.Interfaces.InternalServices;

    internal class InternalHubManagerFactory : IInternalHubManagerFactory
    {
        private readonly Container _container;

        public InternalHubManagerFactory(Container container)
        {
            Ensure.That(container, "container").IsNotNull();
            _container = container;
        }

        /// <inheritdoc />
        public IInternalHubManager Create()
        {
            // Publisher registers IInternalHubManager without a lifestyle, which the container
            // treats as transient, so each call returns a new PublishHandler.
            return _container.GetInstance<IInternalHubManager>();
        }
    }
}
