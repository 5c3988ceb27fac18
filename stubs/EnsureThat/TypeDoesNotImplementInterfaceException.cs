// Stands in for the Ensure.That / EnsureThat package (argument guards), not served here.
using System;

namespace EnsureThat
{
    /// <summary>Thrown when a type under test does not implement the required interface.</summary>
    public class TypeDoesNotImplementInterfaceException : ArgumentException
    {
        public TypeDoesNotImplementInterfaceException(Param<Type> param, Type interfaceType)
            : base(param.Message($"Type '{param.Value?.FullName}' does not implement '{interfaceType?.FullName}'."), param.Name)
        {
            InterfaceType = interfaceType;
        }

        public Type InterfaceType { get; }
    }
}
