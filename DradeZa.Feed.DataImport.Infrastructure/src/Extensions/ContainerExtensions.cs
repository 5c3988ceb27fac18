/*
 * Scans assemblies by reflection for exported concrete classes and registers each one in a
 * SimpleInjector container under an interface it implements. The three public methods differ only
 * in how they pick the classes and the service interface. Two match a closed version of a given
 * generic type, and one matches classes that directly implement an interface and registers them
 * under the interface that extends it. Each method first builds a list of class and interface
 * pairs, then passes it to Register, which adds them one at a time.
 */
using System;
using EnsureThat;
using SimpleInjector;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DradeZa.Feed.DataImport.Infrastructure.Extensions
{
    public static class ContainerExtensions
    {
        public static void RegisterAll(this Container container, IEnumerable<Assembly> assemblies, Type type)
        {
            Ensure.That(container, "container").IsNotNull();
            Ensure.That(assemblies, "assemblies").IsNotNull();
            Ensure.That(type, "type").IsNotNull();

            var registrations = assemblies
                .SelectMany(a => a.GetExportedTypes().Where(p => !p.IsAbstract && !p.IsInterface))
                .Where(p => p.GetInterfaces().Any(q => q.IsClosedTypeOf(type)))
                .Select(p => new TypeInterface
                                 {
                                     ImplementedType = p,
                                     InterfaceType = p.GetInterfaces().Where(q => q.IsClosedTypeOf(type)).Select(q => q).Single()
                                 })
                .ToList();
            Register(container, registrations);
        }

        /// <summary>
        /// Uses the same selection as the first overload but over a single assembly, matching on
        /// specializedInterface.
        /// </summary>
        public static void RegisterAll(this Container container, Assembly assembly, Type baseInterface, Type specializedInterface)
        {
            var registrations = assembly
                .GetExportedTypes()
                .Where(p => !p.IsAbstract && !p.IsInterface)
                .Where(p => p.GetInterfaces().Any(q => q.IsClosedTypeOf(specializedInterface)))
                .Select(p => new TypeInterface
                {
                    ImplementedType = p,
                    InterfaceType = p.GetInterfaces().Where(q => q.IsClosedTypeOf(specializedInterface)).Select(q => q).Single()
                })
                .ToList();
            Register(container, registrations);
        }

        public static void RegisterAllOfType(this Container container, IEnumerable<Assembly> assemblies, Type interfaceType)
        {
            Ensure.That(container, "container").IsNotNull();
            Ensure.That(assemblies, "assemblies").IsNotNull();
            Ensure.That(interfaceType, "interfaceType").IsNotNull();

            var registrations = assemblies
                .SelectMany(a => a.GetExportedTypes().Where(p => !p.IsAbstract && !p.IsInterface))
                .Where(p => p.GetInterfaces().Any(q => q == interfaceType))
                .Select(p => new TypeInterface
                {
                    ImplementedType = p,
                    InterfaceType = p.GetInterfaces().Where(q => q.GetInterfaces().Any(r => r == interfaceType)).Select(q => q).Single()
                })
                .ToList();
            Register(container, registrations);
        }

        /// <summary>
        /// Registers each pair with SimpleInjector's default transient lifestyle. Registering the
        /// same interface a second time makes the container throw unless overriding is enabled.
        /// </summary>
        private static void Register(Container container, IEnumerable<TypeInterface> registrations)
        {
            foreach (var r in registrations)
            {
                container.Register(r.InterfaceType, r.ImplementedType);
            }
        }
    }

    /// <summary>
    /// Pairs a concrete class with the interface it is registered under.
    /// </summary>
    internal class TypeInterface
    {
        public Type ImplementedType { get; set; }
        public Type InterfaceType { get; set; }
    }
}
