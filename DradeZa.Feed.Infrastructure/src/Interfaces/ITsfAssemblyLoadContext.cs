/*
 * Resolves an assembly from its full name.
 */
using System.Reflection;

namespace DradeZa.Feed.Infrastructure.Interfaces;

public interface ITsfAssemblyLoadContext
{
    Assembly Get(string assemblyFullName);
}
