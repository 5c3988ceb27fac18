/*
 * Holds the single key of a RecordType record, RecordTypeId, as a filter object and converts
 * between the filter and the record in both directions. A filter can be built empty, built from a
 * record, or produced by implicit conversion from a record. It turns back into a record through
 * ToTransport or the reverse implicit conversion, and both directions copy only the key value.
 */
namespace DradeZa.Feed.ServiceContract
{
    #region Typed Record<RecordType>

    /// <summary>
    /// Implements the bus filter interface for RecordType. A filter made with the default
    /// constructor carries an empty RecordTypeId until a value is set.
    /// </summary>
    public class RecordTypeKeyFilter
        : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<global::DradeZa.Feed.ServiceContract.RecordType>
    {
        #region INDEX_FIELD: RecordTypeId

        /// <summary>
        ///     required property for the 'RecordTypeId' field inside a 'RecordType' record,
        /// </summary>
        [global::Omg.Types.KeyAttribute]
        [global::Omg.Types.BoundAttribute(20)]
        public string RecordTypeId { get; set; } = string.Empty;

        #endregion // INDEX_FIELD: RecordTypeId

        #region DEFAULT_CONSTRUCTOR: RecordTypeKeyFilter

        public RecordTypeKeyFilter()
        {
        }
        #endregion

        #region TRANSPORT_CONSTRUCTOR: RecordTypeKeyFilter(global::DradeZa.Feed.ServiceContract.RecordType)

        public RecordTypeKeyFilter(
                global::DradeZa.Feed.ServiceContract.RecordType transport
            )
        {
            RecordTypeId = transport.RecordTypeId;
        }

        #endregion // TRANSPORT_CONSTRUCTOR: RecordTypeKeyFilter(global::DradeZa.Feed.ServiceContract.RecordType)

        #region Transport Conversion

        public global::DradeZa.Feed.ServiceContract.RecordType ToTransport()
        {
            var transport = new global::DradeZa.Feed.ServiceContract.RecordType();
            // Only the key is assigned on the new record, and the bound of 20 on the property is
            // not enforced by this copy.
            transport.RecordTypeId = RecordTypeId;

            return transport;
        }


        /// <summary>
        /// A null filter throws NullReferenceException here, since the body calls ToTransport on
        /// it.
        /// </summary>
        public static implicit operator global::DradeZa.Feed.ServiceContract.RecordType(
                RecordTypeKeyFilter filter
            )
            => filter.ToTransport();

        public static implicit operator RecordTypeKeyFilter(
                global::DradeZa.Feed.ServiceContract.RecordType transport
            )
            => new RecordTypeKeyFilter(transport);

        #endregion // Transport Conversion
    }

    #endregion // Typed Record<RecordType>
}
