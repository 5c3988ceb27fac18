using Castle.Core;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Resolvers;
using MelbeVex.Infrastructure.Extensions;

namespace MelbeVex.Infrastructure.Common.Connections;

/// <summary>
/// Inline dependency resolver is required for correct injection of <see cref="ILoggingWrapper"/> into
/// the <see cref="TcpClientHandler"/> And <see cref="ITcpClientHandler"/> instance
/// <remarks>
/// An instance of <see cref="ITcpClientHandler"/> is intentionally created in multiple places
/// not through the container itself. This is done to create multiple instances for keeping track with many
/// connections, but still keep everything nicely organized.
/// For such cases a ILogger instance has to be passed inline - this is done here.
/// </remarks>
/// </summary>
public class InlineDependencyPassingDependencyResolver : DefaultDependencyResolver
{
    /// <summary>
    /// Open generic parameter types are passed through with the current context, because a creation
    /// context cannot be built for an unclosed type.
    /// </summary>
    protected override CreationContext RebuildContextForParameter(CreationContext current, Type parameterType)
    {
        bool val = parameterType.ContainsGenericParameters;
        if (val)
        {
            return current;
        }

        // The new context inherits the current one, so arguments passed inline at resolve time
        // reach nested dependencies such as the logger.
        return new CreationContext(parameterType, current, true);
    }

    /// <summary>
    /// Duplicate key handling is delegated to ResolveAndHandleDuplicateKey, with the base lookup as
    /// the fallback.
    /// </summary>
    protected override object ResolveFromKernel(CreationContext context, ComponentModel model,
        DependencyModel dependency)
    {
        return context.ResolveAndHandleDuplicateKey(model, dependency, base.ResolveFromKernel);
    }
}
