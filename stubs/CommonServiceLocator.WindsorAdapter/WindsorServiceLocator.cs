// Stand-in for the CommonServiceLocator.WindsorAdapter package: an IServiceLocator over a Windsor container.
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.Windsor;
using Microsoft.Practices.ServiceLocation;

namespace CommonServiceLocator.WindsorAdapter
{
    public class WindsorServiceLocator : ServiceLocatorImplBase
    {
        private readonly IWindsorContainer container;

        public WindsorServiceLocator(IWindsorContainer container)
        {
            this.container = container;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            return key != null ? container.Resolve(key, serviceType) : container.Resolve(serviceType);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return container.ResolveAll(serviceType).Cast<object>();
        }
    }
}
