using System.Collections.Immutable;
using System.Linq;

using Omg.Dds.Core;
using Omg.Dds.Core.Policy;

namespace Renlarex.Dds.Core.Policy
{
    /// <summary>
    /// Represents an editable instance of a <see cref="Availability"/>.
    /// </summary>
    public sealed class AvailabilityBuilder
    {
        /// <summary>
        /// Constructs an instance of
        /// <see cref="AvailabilityBuilder"/> from the specified
        /// <paramref name="data"/>.
        /// </summary>
        /// <param name="data">
        /// The <see cref="Availability"/> to use.
        /// </param>
        public AvailabilityBuilder(Availability data)
        {
            // Every member is copied, so a builder made from a setting and built at once yields
            // the same values as that setting.
            this.EnableRequiredSubscriptions =
                data.EnableRequiredSubscriptions;
            this.MaxDataAvailabilityWaitingTime =
                data.MaxDataAvailabilityWaitingTime;
            this.MaxEndpointAvailabilityWaitingTime =
                data.MaxEndpointAvailabilityWaitingTime;
            // ToBuilder gives this builder its own editable copy of the groups, so adding or
            // removing groups here leaves the source Availability unchanged until Build is called.
            this.RequiredMatchedEndpointGroups =
                data.RequiredMatchedEndpointGroups.ToBuilder();
        }

        /// <summary>
        /// The parameterless constructor sets nothing, so RequiredMatchedEndpointGroups stays null
        /// and the waiting times keep their default Duration until assigned.
        /// </summary>
        internal AvailabilityBuilder()
        {
        }

        /// <summary>Gets or sets EnableRequiredSubscriptions.</summary>
        public bool EnableRequiredSubscriptions
        {
            get;
            set;
        }

        /// <summary>Gets or sets MaxDataAvailabilityWaitingTime.</summary>
        public Duration MaxDataAvailabilityWaitingTime
        {
            get;
            set;
        }

        /// <summary>Gets or sets MaxEndpointAvailabilityWaitingTime.</summary>
        public Duration MaxEndpointAvailabilityWaitingTime
        {
            get;
            set;
        }

        /// <summary>Gets or sets RequiredMatchedEndpointGroups.</summary>
        public ImmutableList<EndpointGroup>.Builder RequiredMatchedEndpointGroups
        {
            get;
            set;
        }

        /// <summary>Builds an <see cref="Availability"/> from the data contained in this builder.</summary>
        public Availability Build() => new Availability(this);
    }
}
