using System; 
using System.Linq;
using Omg.Types;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.DataModel {
    /// <summary>
    /// Holds only the key of a Heartbeat. Converting in either direction keeps ParticipantId and
    /// nothing else.
    /// </summary>
    public class HeartbeatKeyFilter
        : ITransportTypeFilter<Heartbeat>
    {
        [Key]
        [Bound(64)]
		public string ParticipantId { get; set; } = string.Empty;

        public HeartbeatKeyFilter()
        {
        }

        public HeartbeatKeyFilter(Heartbeat transport)
        {
            // A null transport throws NullReferenceException here. Converting a null Heartbeat
            // implicitly does the same, and so does converting a null filter back.
            this.ParticipantId = transport.ParticipantId;
        }


        /// <summary>
        ///   Create a <see cref="Heartbeat"/> DCPS dispose data
        ///   sample based on this filter instance.
        ///   All occurance key fields and-if explicitely specified the non-key 
        ///   fields of the this filter instance will be used when supllying the argument for the
        ///   Heartbeat sample to be instantiated. Key fields that do not
        ///   occure take their default value from the ValueType semantics of the instantiation class.
        ///</summary>
        public Heartbeat ToTransport() {
            Heartbeat transport = new Heartbeat();
            // TimeStamp stays empty and CycleDuration zero, so the result equals its source
            // heartbeat only if that one had these defaults.
            transport.ParticipantId = ParticipantId;
            return transport;
        }


        // Implictelly coerce HeartbeatKeyFilter to Heartbeat
        public static implicit operator Heartbeat(HeartbeatKeyFilter filter) {
            return filter.ToTransport();
        }


        // Implictelly coerce Heartbeat to HeartbeatKeyFilter
        public static implicit operator HeartbeatKeyFilter(Heartbeat transport) {
            return new HeartbeatKeyFilter(transport);
        }

    } // HeartbeatKeyFilter

} // DradeZa.Feed.DataModel
