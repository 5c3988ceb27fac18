/*
 * Adds load contexts to the IList<ITsfAssemblyLoadContext> that the service provider supplies,
 * locking that list so concurrent registrations are added one at a time.
 */
using System;
using System.Collections.Generic;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal
{
    internal class AssemblyLoadContextManager : IAssemblyLoadContextManager, I_InternalService
    {
        public bool Initialized { get; }

        private readonly IList<ITsfAssemblyLoadContext> _assemblyLoadContexts;

        public AssemblyLoadContextManager(IServiceProvider serviceProvider)
        {
            // The "as" cast yields null when no such list is registered, and the lock in
            // RegisterAssemblyLoadContext then throws ArgumentNullException.
            _assemblyLoadContexts = serviceProvider.GetService(typeof(IList<ITsfAssemblyLoadContext>)) as IList<ITsfAssemblyLoadContext>;

            Initialized = true;
        }

        public void RegisterAssemblyLoadContext(ITsfAssemblyLoadContext assemblyLoadContext)
        {
            lock (_assemblyLoadContexts)
            {
                _assemblyLoadContexts.Add(assemblyLoadContext);
            }
        }
    }
}
