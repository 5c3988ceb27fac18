/*
 * Puts Assembly.Load behind IAssemblyWrapper, so loading an assembly by name goes through an
 * interface.
 */
using System.Reflection;
using DradeZa.Feed.Infrastructure.Interfaces;

namespace DradeZa.Feed.Services.Internal
{
    internal class AssemblyWrapper : IAssemblyWrapper
    {
        public Assembly Load(string assemblyName)
        {
            return Assembly.Load(assemblyName);
        }
    }
}
