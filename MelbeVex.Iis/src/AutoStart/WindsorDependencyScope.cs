/*
 * Implements Web API's IDependencyScope over the Windsor container. A Windsor scope is opened on
 * construction and closed on dispose, so scoped components live exactly as long as this object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.MicroKernel.Lifestyle;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dependencies;
using Castle.MicroKernel;
using Castle.MicroKernel.SubSystems.Resource;
using Castle.Windsor;

namespace MelbeVex.Iis.AutoStart
{
    /// <summary>
    /// Class for Windsor Dependency Scope
    /// </summary>
    public class WindsorDependencyScope : IDependencyScope
    {
        private readonly IWindsorContainer _container;
        private readonly IDisposable _scope;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="container">The Windsor container</param>
        public WindsorDependencyScope(IWindsorContainer container)
        {
            // A null container throws an ArgumentException whose message is the parameter name.
            _container = container ?? throw new ArgumentException("container");
            _scope = container.BeginScope();
        }

        /// <see cref="IDisposable.Dispose"/>
        public void Dispose()
        {
            _scope.Dispose();
        }

        /// <see cref="IDependencyScope.GetService"/>
        public object GetService(Type serviceType)
        {
            // Unregistered types give null rather than an exception, which lets Web API fall back
            // to its own default services.
            return _container.Kernel.HasComponent(serviceType) ? _container.Resolve(serviceType) : null;
        }

        /// <see cref="IDependencyScope.GetServices"/>
        public IEnumerable<object> GetServices(Type serviceType)
        {
            // ToArray resolves every matching component at once; with none registered the result
            // is an empty array.
            return _container.ResolveAll(serviceType).Cast<object>().ToArray();
        }
    }
}
