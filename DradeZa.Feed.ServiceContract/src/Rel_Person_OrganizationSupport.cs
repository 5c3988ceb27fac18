/*
 * Type support for Rel_Person_Organization, combining its plugin with a lazily created dynamic
 * type and publishing one shared instance.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Person to organization relations
    /// </summary>
    public class Rel_Person_OrganizationSupport : TypeSupport<Rel_Person_Organization>
    {
        /// <summary>
        /// Each construction creates a fresh plugin and its own Lazy, so only the static Instance
        /// is shared between callers.
        /// </summary>
        public Rel_Person_OrganizationSupport() : base(new Rel_Person_OrganizationPlugin(), new Lazy<DynamicType>(() => Rel_Person_OrganizationPlugin.CreateDynamicType()))
        {
        }

        public static Rel_Person_OrganizationSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<Rel_Person_OrganizationSupport, Rel_Person_Organization>();
    }
}
