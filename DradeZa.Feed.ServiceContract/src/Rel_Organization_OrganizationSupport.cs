/*
 * Supplies type support for Rel_Organization_Organization records: a plugin instance, a dynamic
 * type built only on demand, and one shared instance made by the environment.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Organization to organization relations
    /// </summary>
    public class Rel_Organization_OrganizationSupport : TypeSupport<Rel_Organization_Organization>
    {
        public Rel_Organization_OrganizationSupport() : base(new Rel_Organization_OrganizationPlugin(), new Lazy<DynamicType>(() => Rel_Organization_OrganizationPlugin.CreateDynamicType()))
        {
        }

        /// <summary>
        /// If the environment's factory throws here, the type initializer fails and every later use
        /// of the class raises TypeInitializationException.
        /// </summary>
        public static Rel_Organization_OrganizationSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<Rel_Organization_OrganizationSupport, Rel_Organization_Organization>();
    }
}
