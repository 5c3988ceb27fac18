/*
 * Pairs RegistrationRole with its plugin for the DDS layer and keeps one shared support object in
 * Instance.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Registration
    /// </summary>
    public class RegistrationRoleSupport : TypeSupport<RegistrationRole>
    {
        /// <summary>
        /// The lazy delegate calls CreateDynamicType with no arguments, so the build waits until
        /// the Lazy value is first read.
        /// </summary>
        public RegistrationRoleSupport() : base(new RegistrationRolePlugin(), new Lazy<DynamicType>(() => RegistrationRolePlugin.CreateDynamicType()))
        {
        }

        public static RegistrationRoleSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<RegistrationRoleSupport, RegistrationRole>();
    }
}
