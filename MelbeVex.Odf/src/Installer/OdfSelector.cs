/*
 * Castle Windsor sub-dependency resolver for services with several registered implementations. It
 * picks the implementation whose OdfMessageTypeAttribute lists the document type of the
 * OdfMessageParameter passed as an additional argument. It takes part only for dependencies whose
 * target type itself carries that attribute. When nothing matches, it falls back to the first
 * implementation without the attribute that resolves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.Core;
using Castle.MicroKernel;
using Castle.MicroKernel.Context;
using MelbeVex.Infrastructure.Extensions;
using MelbeVex.Odf.OdfHandling;

namespace MelbeVex.Odf.Installer;

public class OdfSelector : ISubDependencyResolver
{
    private readonly IKernel _kernel;

    public OdfSelector (IKernel kernel)
    {
        _kernel = kernel;
    }

    public bool CanResolve(CreationContext context, ISubDependencyResolver contextHandlerResolver, ComponentModel model, DependencyModel dependency)
    {
       object[] attributes = dependency.TargetType?.GetCustomAttributes(typeof(OdfMessageTypeAttribute), true);
       return attributes?.Length > 0;
    }

    public object Resolve(CreationContext context, ISubDependencyResolver contextHandlerResolver, ComponentModel model, DependencyModel dependency)
    {
        IHandler[] handlers = _kernel.GetHandlers(dependency.TargetType);
        // Only the first additional argument is inspected. With no arguments, FirstOrDefault gives
        // a pair whose Value is null, so the pattern below fails and the attribute match is
        // skipped.
        KeyValuePair<object, object> odfMessageParameterPair = context.AdditionalArguments.FirstOrDefault();

        if (odfMessageParameterPair.Value is OdfMessageParameter odfMessageParameter)
        {
            var messageType = odfMessageParameter.MessageType;
            foreach (IHandler handler in handlers)
            {
                // Handlers are tried in the order GetHandlers returns them, so if two
                // implementations list the same type, the earlier one wins.
                if (handler
                    .ComponentModel
                    .Implementation
                    .GetCustomAttributes(typeof(OdfMessageTypeAttribute),true)
                    .OfType<OdfMessageTypeAttribute>()
                    .Any(tmp => tmp.AllowedTypes.Contains(messageType)))
                {
                    return handler.ResolveAndHandleDuplicateKey(context);
                }
            }
        }
        
        //return first service implementation in kernel with no attribute on it
        var resolvedServices = handlers
            .Select(handler => new { handler, attributes = handler.ComponentModel.Implementation.GetCustomAttributes(typeof(OdfMessageTypeAttribute), true) })
            .Where(e=> e.attributes.Length == 0)
            .Select(e => e.handler.TryResolveAndHandleDuplicateKey(context))
            .Where(tmp => tmp != null);
        // The query is lazy and stops at the first non-null resolution; if no attribute-free
        // implementation resolves, Resolve returns null.
        return resolvedServices.FirstOrDefault();
    }
}
