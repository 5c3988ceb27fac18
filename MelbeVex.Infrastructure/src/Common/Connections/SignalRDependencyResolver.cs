/*
 * Lets SignalR obtain services from a Castle Windsor container. Any type registered in the
 * container is resolved there, and every other type falls back to SignalR's built-in default
 * resolver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.Windsor;
using Microsoft.AspNet.SignalR;

namespace MelbeVex.Infrastructure.Common.Connections
{
    public class SignalRDependencyResolver : DefaultDependencyResolver
    {
        private readonly IWindsorContainer _container;

        public SignalRDependencyResolver(IWindsorContainer container)
        {
            _container = container;
        }

        public override object GetService(Type serviceType)
        {
            if (_container.Kernel.HasComponent(serviceType))
                return _container.Resolve(serviceType);

            return base.GetService(serviceType);
        }

        public override IEnumerable<object> GetServices(Type serviceType)
        {
            // ResolveAll returns a typed array, so Cast turns it into the object sequence SignalR
            // expects.
            if (_container.Kernel.HasComponent(serviceType))
                return _container.ResolveAll(serviceType).Cast<object>();

            return base.GetServices(serviceType);
        }
    }
}
