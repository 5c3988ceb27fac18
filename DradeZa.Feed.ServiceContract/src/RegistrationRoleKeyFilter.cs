/*
 * Holds the key of a RegistrationRole record, an enum TypeId paired with the string
 * RegistrationRoleId, and converts it to and from that record. The transport constructor and
 * ToTransport copy the same two members, and the implicit operators only call them, so each
 * conversion path yields the same key values. Unlike the string part, TypeId has no initializer
 * and no bound attribute. A default-built filter therefore holds the enum value zero alongside an
 * empty RegistrationRoleId.
 */
namespace DradeZa.Feed.ServiceContract
{
    #region Typed Record<RegistrationRole>

    public class RegistrationRoleKeyFilter
        : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<global::DradeZa.Feed.ServiceContract.RegistrationRole>
    {
        #region INDEX_FIELD: TypeId

        /// <summary>
        ///     required property for the 'TypeId' field inside a 'RegistrationRole' record, based off a
        ///     'RegistrationRoleTypeIdKind',
        ///     
        ///     This is used to decide which role the participant has in the tournament node.
        /// </summary>
        [global::Omg.Types.KeyAttribute]
        public global::DradeZa.Feed.ServiceContract.RegistrationRoleTypeIdKind TypeId { get; set; }

        #endregion // INDEX_FIELD: TypeId
        #region INDEX_FIELD: RegistrationRoleId

        /// <summary>
        ///     required property for the 'RegistrationRoleId' field inside a 'RegistrationRole' record,
        /// </summary>
        [global::Omg.Types.KeyAttribute]
        [global::Omg.Types.BoundAttribute(40)]
        public string RegistrationRoleId { get; set; } = string.Empty;

        #endregion // INDEX_FIELD: RegistrationRoleId

        #region DEFAULT_CONSTRUCTOR: RegistrationRoleKeyFilter

        public RegistrationRoleKeyFilter()
        {
        }
        #endregion

        #region TRANSPORT_CONSTRUCTOR: RegistrationRoleKeyFilter(global::DradeZa.Feed.ServiceContract.RegistrationRole)

        public RegistrationRoleKeyFilter(
                global::DradeZa.Feed.ServiceContract.RegistrationRole transport
            )
        {
            // The two assignments are independent, so their order here, which differs from the
            // declaration order, has no effect.
            RegistrationRoleId = transport.RegistrationRoleId;
            TypeId = transport.TypeId;
        }

        #endregion // TRANSPORT_CONSTRUCTOR: RegistrationRoleKeyFilter(global::DradeZa.Feed.ServiceContract.RegistrationRole)

        #region Transport Conversion

        public global::DradeZa.Feed.ServiceContract.RegistrationRole ToTransport()
        {
            var transport = new global::DradeZa.Feed.ServiceContract.RegistrationRole();
            transport.RegistrationRoleId = RegistrationRoleId;
            // The enum is copied as a value, so changing the filter's TypeId afterwards does not
            // change what was assigned to this record.
            transport.TypeId = TypeId;

            return transport;
        }


        public static implicit operator global::DradeZa.Feed.ServiceContract.RegistrationRole(
                RegistrationRoleKeyFilter filter
            )
            => filter.ToTransport();

        /// <summary>
        /// Wraps a record in a new filter by way of the transport constructor.
        /// </summary>
        public static implicit operator RegistrationRoleKeyFilter(
                global::DradeZa.Feed.ServiceContract.RegistrationRole transport
            )
            => new RegistrationRoleKeyFilter(transport);

        #endregion // Transport Conversion
    }

    #endregion // Typed Record<RegistrationRole>
}
