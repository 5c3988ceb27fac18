/*
 * Adds an Implements check to EnsureThat parameters: after null checks, it throws
 * TypeDoesNotImplementInterfaceException unless GetInterfaces on the type contains exactly the
 * given interface type.
 */
using EnsureThat;
using System;
using System.Linq;

namespace EnsureThat
{
    public static class EnsureExtensions
    {
        public static void Implements(this Param<Type> parameter, Type interfaceType)
        {
            Ensure.That(parameter.Value, parameter.Name).IsNotNull();
            Ensure.That(interfaceType, nameof(interfaceType)).IsNotNull();

            if (parameter.Value.GetInterfaces().Any(p => p == interfaceType) == false)
            {
                throw new TypeDoesNotImplementInterfaceException(parameter, interfaceType);
            }
        }
    }
}
