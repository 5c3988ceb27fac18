using System; 
using System.Linq;
using Omg.Types;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.DataModel {
    /// <summary>
    /// Carries only ParticipantId. Converting a MonitoringEndpoint to this filter drops its times
    /// and ParticipantName.
    /// </summary>
    public class MonitoringEndpointKeyFilter
        : ITransportTypeFilter<MonitoringEndpoint>
    {
        [Key]
        [Bound(64)]
		public string ParticipantId { get; set; } = string.Empty;

        public MonitoringEndpointKeyFilter()
        {
        }

        public MonitoringEndpointKeyFilter(MonitoringEndpoint transport)
        {
            // A null transport throws NullReferenceException here and in the implicit conversion
            // below.
            this.ParticipantId = transport.ParticipantId;
        }


        /// <summary>
        ///   Create a <see cref="MonitoringEndpoint"/> DCPS dispose data
        ///   sample based on this filter instance.
        ///   All occurance key fields and-if explicitely specified the non-key 
        ///   fields of the this filter instance will be used when supllying the argument for the
        ///   MonitoringEndpoint sample to be instantiated. Key fields that do not
        ///   occure take their default value from the ValueType semantics of the instantiation class.
        ///</summary>
        public MonitoringEndpoint ToTransport() {
            MonitoringEndpoint transport = new MonitoringEndpoint();
            // ParticipantName stays empty and the time objects are new defaults, so this sample
            // equals a published one only if that one had the same values.
            transport.ParticipantId = ParticipantId;
            return transport;
        }


        // Implictelly coerce MonitoringEndpointKeyFilter to MonitoringEndpoint
        public static implicit operator MonitoringEndpoint(MonitoringEndpointKeyFilter filter) {
            return filter.ToTransport();
        }


        // Implictelly coerce MonitoringEndpoint to MonitoringEndpointKeyFilter
        public static implicit operator MonitoringEndpointKeyFilter(MonitoringEndpoint transport) {
            return new MonitoringEndpointKeyFilter(transport);
        }

    } // MonitoringEndpointKeyFilter

} // DradeZa.Feed.DataModel
