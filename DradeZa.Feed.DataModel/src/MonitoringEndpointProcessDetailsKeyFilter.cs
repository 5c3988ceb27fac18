using System; 
using System.Linq;
using Omg.Types;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.DataModel {
    /// <summary>
    /// Carries only ParticipantId. Process figures, names and times are dropped on conversion.
    /// </summary>
    public class MonitoringEndpointProcessDetailsKeyFilter
        : ITransportTypeFilter<MonitoringEndpointProcessDetails>
    {
        [Key]
        [Bound(64)]
		public string ParticipantId { get; set; } = string.Empty;

        public MonitoringEndpointProcessDetailsKeyFilter()
        {
        }

        public MonitoringEndpointProcessDetailsKeyFilter(MonitoringEndpointProcessDetails transport)
        {
            // A null transport throws NullReferenceException here and in the implicit conversion
            // from a null details object.
            this.ParticipantId = transport.ParticipantId;
        }


        /// <summary>
        ///   Create a <see cref="MonitoringEndpointProcessDetails"/> DCPS dispose data
        ///   sample based on this filter instance.
        ///   All occurance key fields and-if explicitely specified the non-key 
        ///   fields of the this filter instance will be used when supllying the argument for the
        ///   MonitoringEndpointProcessDetails sample to be instantiated. Key fields that do not
        ///   occure take their default value from the ValueType semantics of the instantiation class.
        ///</summary>
        public MonitoringEndpointProcessDetails ToTransport() {
            MonitoringEndpointProcessDetails transport = new MonitoringEndpointProcessDetails();
            // CpuUsage and MemoryUsage come back zero, the strings empty and the times as new
            // defaults. The sample matches a published one only if that one had these values.
            transport.ParticipantId = ParticipantId;
            return transport;
        }


        // Implictelly coerce MonitoringEndpointProcessDetailsKeyFilter to MonitoringEndpointProcessDetails
        public static implicit operator MonitoringEndpointProcessDetails(MonitoringEndpointProcessDetailsKeyFilter filter) {
            return filter.ToTransport();
        }


        // Implictelly coerce MonitoringEndpointProcessDetails to MonitoringEndpointProcessDetailsKeyFilter
        public static implicit operator MonitoringEndpointProcessDetailsKeyFilter(MonitoringEndpointProcessDetails transport) {
            return new MonitoringEndpointProcessDetailsKeyFilter(transport);
        }

    } // MonitoringEndpointProcessDetailsKeyFilter

} // DradeZa.Feed.DataModel
