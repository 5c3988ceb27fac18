namespace DradeZa.Feed.Infrastructure.Interfaces;

using System.Reflection;

/// <summary>
/// Provides the capabilities to load assemblies.
/// </summary>
internal interface IAssemblyWrapper
{
    /// <summary>
    /// Loads the given assembly.
    /// </summary>
    /// <param name="assemblyName"></param>
    /// <returns></returns>
    Assembly Load(string assemblyName);
}
