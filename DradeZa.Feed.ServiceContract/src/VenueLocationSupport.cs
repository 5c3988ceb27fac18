/*
 * Registers VenueLocation with the DDS type system through its plugin and keeps one shared support
 * instance.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Venue location
    /// </summary>
    public class VenueLocationSupport : TypeSupport<VenueLocation>
    {
        /// <summary>
        /// The dynamic type is built when the Lazy value is first read, not during construction.
        /// </summary>
        public VenueLocationSupport() : base(new VenueLocationPlugin(), new Lazy<DynamicType>(() => VenueLocationPlugin.CreateDynamicType()))
        {
        }

        public static VenueLocationSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<VenueLocationSupport, VenueLocation>();
    }
}
