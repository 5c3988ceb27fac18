/*
 * Type support for Rel_VenueLocation_VenueLocation that joins its plugin with a lazily built
 * dynamic type and keeps one shared instance.
 */
using Renlarex.Dds.Core;
using Renlarex.Dds.Topics;
using Renlarex.Types.Dynamic;
using DradeZa.Feed.ServiceContract.Implementation;
using System;

namespace DradeZa.Feed.ServiceContract
{
    /// <summary>
    /// Venue location to venue location relations
    /// </summary>
    public class Rel_VenueLocation_VenueLocationSupport : TypeSupport<Rel_VenueLocation_VenueLocation>
    {
        /// <summary>
        /// The Lazy wraps a static call, so building the type needs no state from this instance.
        /// </summary>
        public Rel_VenueLocation_VenueLocationSupport() : base(new Rel_VenueLocation_VenueLocationPlugin(), new Lazy<DynamicType>(() => Rel_VenueLocation_VenueLocationPlugin.CreateDynamicType()))
        {
        }

        public static Rel_VenueLocation_VenueLocationSupport Instance { get; } = ServiceEnvironment.Instance.Internal.TypeSupportFactory.CreateTypeSupport<Rel_VenueLocation_VenueLocationSupport, Rel_VenueLocation_VenueLocation>();
    }
}
