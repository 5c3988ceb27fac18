using System; 
using System.Linq;
using Omg.Types;

using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;


namespace DradeZa.Feed.DataModel {
    /// <summary>
    /// Holds the three key members of a Marker. The time fields and Description are not carried.
    /// </summary>
    public class MarkerKeyFilter
        : ITransportTypeFilter<Marker>
    {
        [Key]
		public MarkerTypeKind Type { get; set; }

        [Key]
		public MarkerCodeKind Code { get; set; }

        [Key]
        [Bound(128)]
		public string Value { get; set; } = string.Empty;

        public MarkerKeyFilter()
        {
        }

        public MarkerKeyFilter(Marker transport)
        {
            // A null transport throws NullReferenceException, as does converting a null Marker
            // implicitly.
            this.Type = transport.Type;
            this.Code = transport.Code;
            this.Value = transport.Value;
        }


        /// <summary>
        ///   Create a <see cref="Marker"/> DCPS dispose data
        ///   sample based on this filter instance.
        ///   All occurance key fields and-if explicitely specified the non-key 
        ///   fields of the this filter instance will be used when supllying the argument for the
        ///   Marker sample to be instantiated. Key fields that do not
        ///   occure take their default value from the ValueType semantics of the instantiation class.
        ///</summary>
        public Marker ToTransport() {
            // The result gets fresh StfTime and TimeCode and a null Description. A Marker sent
            // through this filter and back equals the original only if those matched these
            // defaults.
            Marker transport = new Marker();
            transport.Type = Type;
            transport.Code = Code;
            transport.Value = Value;
            return transport;
        }


        // Implictelly coerce MarkerKeyFilter to Marker
        public static implicit operator Marker(MarkerKeyFilter filter) {
            return filter.ToTransport();
        }


        // Implictelly coerce Marker to MarkerKeyFilter
        public static implicit operator MarkerKeyFilter(Marker transport) {
            return new MarkerKeyFilter(transport);
        }

    } // MarkerKeyFilter

} // DradeZa.Feed.DataModel
