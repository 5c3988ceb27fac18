/*
 * A Newtonsoft serialization binder. When writing a type name, it walks base classes up to the
 * first one declared in the service contracts assembly, unless the type carries the blocking
 * attribute. When reading, it rejects any type outside an allowed set: contract types, string,
 * value types of the core library, and arrays or closed generics built only from these.
 */
using System;
using System.Linq;
using System.Reflection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ServiceContracts.SignalR
{
    internal class ServiceContractsAssemblyBinder : DefaultSerializationBinder
    {
        private readonly ILogger logger;

        public ServiceContractsAssemblyBinder(ILogger logger)
        {
            this.logger = logger;
        }

        /// <summary>
        /// For example, a type in another assembly deriving from a contract class is written under
        /// that contract class's name. If no base class lies in the contracts assembly, the walk
        /// ends at null and the original type is written. Interfaces are never considered.
        /// </summary>
        public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
        {
            var reducedType = serializedType;

            if (serializedType.GetCustomAttribute<BlockReductionToServiceContractsTypeAttribute>() == null)
            {
                while (reducedType != null && reducedType.Assembly != ServiceContractsAssembly)
                    reducedType = reducedType.BaseType;
            }

            // Logs only when a different contract type was actually chosen.
            if (reducedType != serializedType && reducedType != null)
                logger.LogInformation("ServiceContractsAssemblyBinder performed type reduction: Passed type '" + serializedType.FullName +
                                      "' was reduced to Service Contracts type '" + reducedType.FullName + "'");

            base.BindToName(reducedType ?? serializedType, out assemblyName, out typeName);
        }

        /// <summary>
        /// The base binder resolves the type first; the allow check then throws
        /// JsonSerializationException for anything outside the set.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            var type = base.BindToType(assemblyName, typeName);

            if (!IsBindableType(type))
                throw new JsonSerializationException("Type '" + type.FullName + "' is not a Service Contracts type and cannot be bound.");

            return type;
        }

        /// <summary>
        /// Examples: int[] and List&lt;SomeContractDto&gt; pass. Nullable&lt;int&gt; passes, since
        /// its definition is in the core assembly and int is a core value type. object fails,
        /// because it is a core reference type other than string.
        /// </summary>
        private static bool IsBindableType(Type type)
        {
            if (type.IsArray)
                return IsBindableType(type.GetElementType());

            if (type.IsGenericType && !type.IsGenericTypeDefinition)
            {
                var definition = type.GetGenericTypeDefinition();
                if (definition.Assembly != ServiceContractsAssembly && definition.Assembly != CoreAssembly)
                    return false;

                return type.GetGenericArguments().All(IsBindableType);
            }

            return type.Assembly == ServiceContractsAssembly
                   || type == typeof(string)
                   || (type.IsValueType && type.Assembly == CoreAssembly);
        }

        /// <summary>
        /// The assembly that defines object, used to admit core value types and generic
        /// definitions.
        /// </summary>
        private static readonly Assembly CoreAssembly = typeof(object).Assembly;

        private static readonly Assembly ServiceContractsAssembly = typeof(IServiceFactory).Assembly;
    }
}
