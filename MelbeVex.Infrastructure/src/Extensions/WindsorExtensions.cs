using System;
using System.Diagnostics;
using System.Reflection;
using Castle.Core;
using Castle.Core.Logging;
using Castle.Facilities.TypedFactory;
using Castle.MicroKernel;
using Castle.MicroKernel.Context;
using Castle.MicroKernel.Registration;
using Castle.MicroKernel.Resolvers;

namespace MelbeVex.Infrastructure.Extensions;

public static class WindsorExtensions
{
    private static readonly Type typedFactoryKey = typeof(ITypedFactoryComponentSelector);

    public static ILogger WindsorLogger { get; set; }

    /// <summary>
    /// Resolves through the handler; when Windsor rejects a duplicated typed-factory selector
    /// argument, it retries without that argument.
    /// </summary>
    public static object ResolveAndHandleDuplicateKey(this IHandler handler, CreationContext context)
    {
        return ResolveAndHandleDuplicateKey(context, handler.Resolve);
    }

    public static object TryResolveAndHandleDuplicateKey(this IHandler handler, CreationContext context)
    {
        return ResolveAndHandleDuplicateKey(context, handler.TryResolve);
    }

    [DebuggerHidden]
    public static object ResolveAndHandleDuplicateKey(CreationContext context, Func<CreationContext, object> resolutionFunction)
    {
        try
        {
            return DoResolution(context, resolutionFunction);
        }
        catch (ArgumentException e)
        {
            // Only an ArgumentException whose message names the selector key triggers the retry;
            // any other ArgumentException is rethrown unchanged.
            if (e.Message.Contains("ITypedFactoryComponentSelector"))
                return RemoveKeyFromArgumentsAndResolve(context, resolutionFunction);

            throw;
        }
    }

    [DebuggerHidden]
    public static object ResolveAndHandleDuplicateKey(
        this CreationContext context,
        ComponentModel componentModel,
        DependencyModel dependencyModel,
        Func<CreationContext, ComponentModel, DependencyModel, object> resolutionFunction)
    {
        try
        {
            return DoResolution(context, componentModel, dependencyModel, resolutionFunction);
        }
        catch (ArgumentException e)
        {
            if (e.Message.Contains("ITypedFactoryComponentSelector"))
                return RemoveKeyFromArgumentsAndResolve(context, componentModel, dependencyModel, resolutionFunction);

            throw;
        }
    }

    private static object RemoveKeyFromArgumentsAndResolve(
        CreationContext context,
        Func<CreationContext, object> resolutionFunction)
    {
        // The selector argument is removed only for the duration of this resolution and put back
        // in finally, so the shared context keeps its arguments even if resolution throws.
        var addedKey = context.AdditionalArguments.Contains(typedFactoryKey);
        object oldValue = null;
        if (addedKey)
        {
            oldValue = context.AdditionalArguments[typedFactoryKey];
            context.AdditionalArguments.Remove(typedFactoryKey);
        }

        try
        {
            return DoResolution(context, resolutionFunction);
        }
        finally
        {
            if (addedKey)
                context.AdditionalArguments[typedFactoryKey] = oldValue;
        }
    }

    /// <summary>
    /// Same removal and restore as the single-argument overload, for dependency-level resolution.
    /// </summary>
    private static object RemoveKeyFromArgumentsAndResolve(
        CreationContext context,
        ComponentModel componentModel,
        DependencyModel dependencyModel,
        Func<CreationContext, ComponentModel, DependencyModel, object> resolutionFunction)
    {
        var addedKey = context.AdditionalArguments.Contains(typedFactoryKey);
        object oldValue = null;
        if (addedKey)
        {
            oldValue = context.AdditionalArguments[typedFactoryKey];
            context.AdditionalArguments.Remove(typedFactoryKey);
        }

        try
        {
            return DoResolution(context, componentModel, dependencyModel, resolutionFunction);
        }
        finally
        {
            if (addedKey)
                context.AdditionalArguments[typedFactoryKey] = oldValue;
        }
    }

    /// <summary>
    /// Turns resolver failures that mention the SignalR hub context or "Could not resolve" into a
    /// null result after logging, so callers must accept null; other resolver failures propagate.
    /// </summary>
    [DebuggerHidden]
    private static object DoResolution(CreationContext context, Func<CreationContext, object> resolutionFunction)
    {
        try
        {
            return resolutionFunction(context);
        }
        catch (DependencyResolverException e)
        {
            //Never use internal methods from SignalR framework for dependency injection, this results in many exceptions, because these are objects that initiate SignalR itself and are not needed for the service 
            if (e.Message.Contains("Microsoft.AspNetCore.SignalR.IHubContext"))
            {
                // Logging is skipped when WindsorLogger has not been set.
                WindsorLogger?.Info("Dependency injection resolution error, likely irrelevant: " + e.Message, e);
                return null;
            }

            //Swallow exceptions like EventAggregator, the viewModel is irrelevant anyways
            if (e.Message.Contains("Could not resolve"))
            {
                WindsorLogger?.Info("Dependency injection resolution error, likely irrelevant: " + e.Message, e);
                return null;
            }

            throw;
        }
    }

    [DebuggerHidden]
    private static object DoResolution(
        CreationContext context,
        ComponentModel componentModel,
        DependencyModel dependencyModel,
        Func<CreationContext, ComponentModel, DependencyModel, object> resolutionFunction)
    {
        try
        {
            return resolutionFunction(context, componentModel, dependencyModel);
        }
        catch (DependencyResolverException e)
        {
            //Never use internal methods from SignalR framework for dependency injection, this results in many exceptions, because these are objects that initiate SignalR itself and are not needed for the service 
            if (e.Message.Contains("Microsoft.AspNetCore.SignalR.IHubContext"))
            {
                // This overload logs hub-context failures at Trace rather than Info.
                WindsorLogger?.Trace("Dependency injection resolution error, likely irrelevant: " + e.Message, e);
                return null;
            }
            
            //Swallow exceptions like EventAggregator, the viewModel is irrelevant anyways
            if (e.Message.Contains("Could not resolve"))
            {
                WindsorLogger?.Info("Dependency injection resolution error, likely irrelevant: " + e.Message, e);
                return null;
            }

            throw;
        }
    }

    /// <summary>
    ///     Registration System: unique component name registration for re-registration.
    ///     Resolves problem with DefaultsTo().
    /// </summary>
    /// <typeparam name="T">*deduced by compiler</typeparam>
    public static ComponentRegistration<T> OverridesExistingRegistration<T>(this ComponentRegistration<T> componentRegistration)
        where T : class
    {
        // A fresh GUID name keeps each re-registration from colliding with an existing name, and
        // IsDefault makes it win over earlier ones.
        return componentRegistration.Named(Guid.NewGuid().ToString()).IsDefault();
    }

    /// <summary>
    ///     This uses the call stack to determine the calling assembly.
    ///     Use this extension when needing to install an IWindsorInstaller.
    ///     Using Classes.AllFromThisAssembly() @ runtime during a run scenario only returns the assemblies which
    ///     have been loaded into the AppDomain, thus if an assembly was not loaded because it was not referenced
    ///     @ compile time by `code`, it will not be installed within the container and doing a Resolve<SomeType>()
    ///     will throw an exception.
    /// </summary>
    public static FromAssemblyDescriptor ClassesFromThisAssembly()
    {
        // GetCallingAssembly reports the assembly of the method that called this one, so calling
        // it through another helper would scan that helper's assembly instead.
        return Classes.FromAssembly(Assembly.GetCallingAssembly());
    }
}
