/*
 * Holds the key of a Rel_Person_Organization record, which pairs a PersonId with an
 * OrganizationId, and converts that key in both directions. A filter can be filled by hand after
 * the default constructor, taken from a record through the transport constructor, or obtained by
 * implicit conversion. ToTransport and the opposite implicit conversion then produce a new record
 * carrying the same two ids. No other record data passes through the filter.
 */
namespace DradeZa.Feed.ServiceContract
{
    #region Typed Record<Rel_Person_Organization>

    public class Rel_Person_OrganizationKeyFilter
        : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<global::DradeZa.Feed.ServiceContract.Rel_Person_Organization>
    {
        #region INDEX_FIELD: PersonId

        /// <summary>
        ///     required property for the 'PersonId' field inside a 'Rel_Person_Organization' record,
        /// </summary>
        [global::Omg.Types.KeyAttribute]
        [global::Omg.Types.BoundAttribute(40)]
        public string PersonId { get; set; } = string.Empty;

        #endregion // INDEX_FIELD: PersonId
        #region INDEX_FIELD: OrganizationId

        /// <summary>
        ///     required property for the 'OrganizationId' field inside a 'Rel_Person_Organization' record,
        /// </summary>
        [global::Omg.Types.KeyAttribute]
        [global::Omg.Types.BoundAttribute(40)]
        public string OrganizationId { get; set; } = string.Empty;

        #endregion // INDEX_FIELD: OrganizationId

        #region DEFAULT_CONSTRUCTOR: Rel_Person_OrganizationKeyFilter

        public Rel_Person_OrganizationKeyFilter()
        {
        }
        #endregion

        #region TRANSPORT_CONSTRUCTOR: Rel_Person_OrganizationKeyFilter(global::DradeZa.Feed.ServiceContract.Rel_Person_Organization)

        /// <summary>
        /// Both ids are read from the given record and nothing else about it is kept, so the filter
        /// holds no reference back to the record.
        /// </summary>
        public Rel_Person_OrganizationKeyFilter(
                global::DradeZa.Feed.ServiceContract.Rel_Person_Organization transport
            )
        {
            PersonId = transport.PersonId;
            OrganizationId = transport.OrganizationId;
        }

        #endregion // TRANSPORT_CONSTRUCTOR: Rel_Person_OrganizationKeyFilter(global::DradeZa.Feed.ServiceContract.Rel_Person_Organization)

        #region Transport Conversion

        public global::DradeZa.Feed.ServiceContract.Rel_Person_Organization ToTransport()
        {
            var transport = new global::DradeZa.Feed.ServiceContract.Rel_Person_Organization();
            transport.PersonId = PersonId;
            transport.OrganizationId = OrganizationId;

            return transport;
        }


        /// <summary>
        /// Converting a null filter throws NullReferenceException, since ToTransport is invoked on
        /// it.
        /// </summary>
        public static implicit operator global::DradeZa.Feed.ServiceContract.Rel_Person_Organization(
                Rel_Person_OrganizationKeyFilter filter
            )
            => filter.ToTransport();

        /// <summary>
        /// Each conversion from a record builds a new filter rather than reusing an existing one.
        /// </summary>
        public static implicit operator Rel_Person_OrganizationKeyFilter(
                global::DradeZa.Feed.ServiceContract.Rel_Person_Organization transport
            )
            => new Rel_Person_OrganizationKeyFilter(transport);

        #endregion // Transport Conversion
    }

    #endregion // Typed Record<Rel_Person_Organization>
}
