namespace DradeZa.Feed.Infrastructure.Interfaces;

/// <summary>
/// Provides the capabilities to register assembly load contexts.
/// </summary>
internal interface IAssemblyLoadContextManager : I_InternalService
{
    /// <summary>
    /// Registers the given assembly load context.
    /// </summary>
    /// <param name="assemblyLoadContext"></param>
    void RegisterAssemblyLoadContext(ITsfAssemblyLoadContext assemblyLoadContext);
}
