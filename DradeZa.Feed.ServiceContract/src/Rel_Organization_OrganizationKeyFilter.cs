/*
 * Represents the key of a Rel_Organization_Organization record, the link from OrganizationId to
 * ParentOrganizationId, and converts that key to and from the record. Both strings are marked as
 * key parts, carry a bound of 40 and start empty. The transport constructor and ToTransport copy
 * the pair field for field. The two implicit operators delegate to them, so filter and record
 * convert wherever either type is expected.
 */
namespace DradeZa.Feed.ServiceContract
{
    #region Typed Record<Rel_Organization_Organization>

    /// <summary>
    /// A default-built filter has both ids empty; set both before converting, or the record
    /// receives empty strings for any part left unset.
    /// </summary>
    public class Rel_Organization_OrganizationKeyFilter
        : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<global::DradeZa.Feed.ServiceContract.Rel_Organization_Organization>
    {
        #region INDEX_FIELD: OrganizationId

        /// <summary>
        ///     required property for the 'OrganizationId' field inside a 'Rel_Organization_Organization' record,
        /// </summary>
        [global::Omg.Types.KeyAttribute]
        [global::Omg.Types.BoundAttribute(40)]
        public string OrganizationId { get; set; } = string.Empty;

        #endregion // INDEX_FIELD: OrganizationId
        #region INDEX_FIELD: ParentOrganizationId

        /// <summary>
        ///     required property for the 'ParentOrganizationId' field inside a 'Rel_Organization_Organization' record,
        /// </summary>
        [global::Omg.Types.KeyAttribute]
        [global::Omg.Types.BoundAttribute(40)]
        public string ParentOrganizationId { get; set; } = string.Empty;

        #endregion // INDEX_FIELD: ParentOrganizationId

        #region DEFAULT_CONSTRUCTOR: Rel_Organization_OrganizationKeyFilter

        public Rel_Organization_OrganizationKeyFilter()
        {
        }
        #endregion

        #region TRANSPORT_CONSTRUCTOR: Rel_Organization_OrganizationKeyFilter(global::DradeZa.Feed.ServiceContract.Rel_Organization_Organization)

        public Rel_Organization_OrganizationKeyFilter(
                global::DradeZa.Feed.ServiceContract.Rel_Organization_Organization transport
            )
        {
            // Each id is copied to the property of the same name, so the child and parent roles
            // are never swapped. For example, a record with OrganizationId "a" and
            // ParentOrganizationId "b" yields a filter with exactly those values.
            OrganizationId = transport.OrganizationId;
            ParentOrganizationId = transport.ParentOrganizationId;
        }

        #endregion // TRANSPORT_CONSTRUCTOR: Rel_Organization_OrganizationKeyFilter(global::DradeZa.Feed.ServiceContract.Rel_Organization_Organization)

        #region Transport Conversion

        public global::DradeZa.Feed.ServiceContract.Rel_Organization_Organization ToTransport()
        {
            // A fresh record is created on every call, so repeated calls return separate objects
            // holding the same key.
            var transport = new global::DradeZa.Feed.ServiceContract.Rel_Organization_Organization();
            transport.OrganizationId = OrganizationId;
            transport.ParentOrganizationId = ParentOrganizationId;

            return transport;
        }


        public static implicit operator global::DradeZa.Feed.ServiceContract.Rel_Organization_Organization(
                Rel_Organization_OrganizationKeyFilter filter
            )
            => filter.ToTransport();

        public static implicit operator Rel_Organization_OrganizationKeyFilter(
                global::DradeZa.Feed.ServiceContract.Rel_Organization_Organization transport
            )
            => new Rel_Organization_OrganizationKeyFilter(transport);

        #endregion // Transport Conversion
    }

    #endregion // Typed Record<Rel_Organization_Organization>
}
