using System; 
using System.Linq;
using Omg.Types;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.DataModel {
    /// <summary>
    /// Carries only ParticipantId. Traffic figures, statistics and IsMaster are dropped when a
    /// details sample is converted to it.
    /// </summary>
    public class MonitoringEndpointBusDetailsKeyFilter
        : ITransportTypeFilter<MonitoringEndpointBusDetails>
    {
        [Key]
        [Bound(64)]
		public string ParticipantId { get; set; } = string.Empty;

        public MonitoringEndpointBusDetailsKeyFilter()
        {
        }

        public MonitoringEndpointBusDetailsKeyFilter(MonitoringEndpointBusDetails transport)
        {
            // A null transport throws NullReferenceException here and in the implicit conversion
            // from a null details object.
            this.ParticipantId = transport.ParticipantId;
        }


        /// <summary>
        ///   Create a <see cref="MonitoringEndpointBusDetails"/> DCPS dispose data
        ///   sample based on this filter instance.
        ///   All occurance key fields and-if explicitely specified the non-key 
        ///   fields of the this filter instance will be used when supllying the argument for the
        ///   MonitoringEndpointBusDetails sample to be instantiated. Key fields that do not
        ///   occure take their default value from the ValueType semantics of the instantiation class.
        ///</summary>
        public MonitoringEndpointBusDetails ToTransport() {
            MonitoringEndpointBusDetails transport = new MonitoringEndpointBusDetails();
            // The result holds zero traffic figures, IsMaster false and all-zero statistics, as
            // set by the parameterless constructor.
            transport.ParticipantId = ParticipantId;
            return transport;
        }


        // Implictelly coerce MonitoringEndpointBusDetailsKeyFilter to MonitoringEndpointBusDetails
        public static implicit operator MonitoringEndpointBusDetails(MonitoringEndpointBusDetailsKeyFilter filter) {
            return filter.ToTransport();
        }


        // Implictelly coerce MonitoringEndpointBusDetails to MonitoringEndpointBusDetailsKeyFilter
        public static implicit operator MonitoringEndpointBusDetailsKeyFilter(MonitoringEndpointBusDetails transport) {
            return new MonitoringEndpointBusDetailsKeyFilter(transport);
        }

    } // MonitoringEndpointBusDetailsKeyFilter

} // DradeZa.Feed.DataModel
