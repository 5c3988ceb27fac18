using System; 
using System.Linq;
using Omg.Types;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.DataModel {
    /// <summary>
    /// Carries only ParticipantId. The OS, user and host fields and the times are dropped on
    /// conversion.
    /// </summary>
    public class MonitoringEndpointEnvironmentDetailsKeyFilter
        : ITransportTypeFilter<MonitoringEndpointEnvironmentDetails>
    {
        [Key]
        [Bound(64)]
		public string ParticipantId { get; set; } = string.Empty;

        public MonitoringEndpointEnvironmentDetailsKeyFilter()
        {
        }

        public MonitoringEndpointEnvironmentDetailsKeyFilter(MonitoringEndpointEnvironmentDetails transport)
        {
            // A null transport throws NullReferenceException here and in the implicit conversion
            // from a null details object.
            this.ParticipantId = transport.ParticipantId;
        }


        /// <summary>
        ///   Create a <see cref="MonitoringEndpointEnvironmentDetails"/> DCPS dispose data
        ///   sample based on this filter instance.
        ///   All occurance key fields and-if explicitely specified the non-key 
        ///   fields of the this filter instance will be used when supllying the argument for the
        ///   MonitoringEndpointEnvironmentDetails sample to be instantiated. Key fields that do not
        ///   occure take their default value from the ValueType semantics of the instantiation class.
        ///</summary>
        public MonitoringEndpointEnvironmentDetails ToTransport() {
            MonitoringEndpointEnvironmentDetails transport = new MonitoringEndpointEnvironmentDetails();
            // The other four strings come back empty and the times as new defaults, so this sample
            // equals a published one only if that one had the same values.
            transport.ParticipantId = ParticipantId;
            return transport;
        }


        // Implictelly coerce MonitoringEndpointEnvironmentDetailsKeyFilter to MonitoringEndpointEnvironmentDetails
        public static implicit operator MonitoringEndpointEnvironmentDetails(MonitoringEndpointEnvironmentDetailsKeyFilter filter) {
            return filter.ToTransport();
        }


        // Implictelly coerce MonitoringEndpointEnvironmentDetails to MonitoringEndpointEnvironmentDetailsKeyFilter
        public static implicit operator MonitoringEndpointEnvironmentDetailsKeyFilter(MonitoringEndpointEnvironmentDetails transport) {
            return new MonitoringEndpointEnvironmentDetailsKeyFilter(transport);
        }

    } // MonitoringEndpointEnvironmentDetailsKeyFilter

} // DradeZa.Feed.DataModel
