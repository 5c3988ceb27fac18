/*
 * Adapts the Windsor container to CommonServiceLocator's base class, which calls these two methods
 * for all lookups.
 */
using Castle.Windsor;
using CommonServiceLocator;

namespace MelbeVex.Backend.AutoStart
{
    class WindsorServiceLocator : ServiceLocatorImplBase
    {
        private IWindsorContainer container;

        public WindsorServiceLocator(IWindsorContainer container)
        {
            this.container = container;
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            // ResolveAll returns an array typed by the service; the cast exposes it as object[].
            return (object[])container.ResolveAll(serviceType);
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            // A null key means resolve by type alone; otherwise the named component is resolved.
            if (key == null)
            {
                return container.Resolve(serviceType);
            }
            return container.Resolve(key, serviceType);
        }
    }
}
