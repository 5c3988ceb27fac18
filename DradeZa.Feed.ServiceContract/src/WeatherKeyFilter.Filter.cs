/*
 * Captures the three-part key of a Weather record, so one filter names a single report: venue
 * location, measurement time and report type. The constructor taking a transport copies all three,
 * ToTransport writes them into a new Weather, and the implicit operators convert through these
 * members.
 */
namespace DradeZa.Feed.ServiceContract
{
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class WeatherKeyFilter : ITransportTypeFilter<Weather>
    {
        /// <summary>
        /// Only the string key has an initializer, so DateTimeId and ReportTypeId start at their
        /// types' defaults until they are set or copied from a transport.
        /// </summary>
        [Omg.Types.Key]
        public BaseMeasurementDateTime DateTimeId { get; set; }

        [Omg.Types.Key]
        public WeatherReportTypeIdKind ReportTypeId { get; set; }

        [Omg.Types.Key]
        [Omg.Types.Bound(40)]
        public string VenueLocationId { get; set; } = string.Empty;

        public WeatherKeyFilter()
        {
        }
        
        public WeatherKeyFilter(Weather transport)
        {
            this.VenueLocationId = transport.VenueLocationId;
            this.DateTimeId = transport.DateTimeId;
            this.ReportTypeId = transport.ReportTypeId;
        }
        public Weather ToTransport()
        {
            var transport = new Weather();
            
            transport.VenueLocationId = this.VenueLocationId;
            transport.DateTimeId = this.DateTimeId;
            transport.ReportTypeId = this.ReportTypeId;
            return transport;
        }
        public static implicit operator Weather(WeatherKeyFilter filter)
        {
            return filter.ToTransport();
        }
        public static implicit operator WeatherKeyFilter(Weather transport)
        {
            return new WeatherKeyFilter(transport);
        }
        
    }
}
