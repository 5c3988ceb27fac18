/*
 * Holds only the key of a VenueLocation for key matching on the bus. The constructor taking a
 * transport copies the key out, ToTransport copies it into a new transport, and both implicit
 * operators go through those two members.
 */
namespace DradeZa.Feed.ServiceContract
{
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class VenueLocationKeyFilter : ITransportTypeFilter<VenueLocation>
    {
        /// <summary>
        /// Starts empty, so a filter made with the parameterless constructor has an empty key
        /// rather than a null one.
        /// </summary>
        [Omg.Types.Key]
        [Omg.Types.Bound(40)]
        public string VenueLocationId { get; set; } = string.Empty;

        public VenueLocationKeyFilter()
        {
        }
        
        public VenueLocationKeyFilter(VenueLocation transport)
        {
            this.VenueLocationId = transport.VenueLocationId;
        }
        public VenueLocation ToTransport()
        {
            var transport = new VenueLocation();
            
            transport.VenueLocationId = this.VenueLocationId;
            return transport;
        }
        public static implicit operator VenueLocation(VenueLocationKeyFilter filter)
        {
            // A null filter throws NullReferenceException here, since ToTransport is called on it.
            return filter.ToTransport();
        }
        public static implicit operator VenueLocationKeyFilter(VenueLocation transport)
        {
            return new VenueLocationKeyFilter(transport);
        }
        
    }
}
