/*
 * Carries the two-part key of a Registration record, TournamentNodeId and ParticipantId, and
 * converts it to and from the record. Construction from a record and ToTransport each copy exactly
 * these two strings, so a round trip keeps the key. For example, a filter with TournamentNodeId
 * "n1" and ParticipantId "p7" becomes a Registration holding the same pair, and converting that
 * back gives a filter with both fields unchanged. The implicit operators route through that
 * constructor and ToTransport, so every conversion path follows the same copy rule.
 */
namespace DradeZa.Feed.ServiceContract
{
    #region Typed Record<Registration>

    public class RegistrationKeyFilter
        : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<global::DradeZa.Feed.ServiceContract.Registration>
    {
        #region INDEX_FIELD: TournamentNodeId

        /// <summary>
        ///     required property for the 'TournamentNodeId' field inside a 'Registration' record,
        /// </summary>
        [global::Omg.Types.KeyAttribute]
        [global::Omg.Types.BoundAttribute(80)]
        public string TournamentNodeId { get; set; } = string.Empty;

        #endregion // INDEX_FIELD: TournamentNodeId
        #region INDEX_FIELD: ParticipantId

        /// <summary>
        ///     required property for the 'ParticipantId' field inside a 'Registration' record,
        /// </summary>
        [global::Omg.Types.KeyAttribute]
        [global::Omg.Types.BoundAttribute(40)]
        public string ParticipantId { get; set; } = string.Empty;

        #endregion // INDEX_FIELD: ParticipantId

        #region DEFAULT_CONSTRUCTOR: RegistrationKeyFilter

        public RegistrationKeyFilter()
        {
        }
        #endregion

        #region TRANSPORT_CONSTRUCTOR: RegistrationKeyFilter(global::DradeZa.Feed.ServiceContract.Registration)

        public RegistrationKeyFilter(
                global::DradeZa.Feed.ServiceContract.Registration transport
            )
        {
            // Both properties carry the key attribute, so both are copied; one left out would stay
            // at its empty default.
            TournamentNodeId = transport.TournamentNodeId;
            ParticipantId = transport.ParticipantId;
        }

        #endregion // TRANSPORT_CONSTRUCTOR: RegistrationKeyFilter(global::DradeZa.Feed.ServiceContract.Registration)

        #region Transport Conversion

        public global::DradeZa.Feed.ServiceContract.Registration ToTransport()
        {
            var transport = new global::DradeZa.Feed.ServiceContract.Registration();
            transport.TournamentNodeId = TournamentNodeId;
            transport.ParticipantId = ParticipantId;

            return transport;
        }


        /// <summary>
        /// Lets a filter be passed wherever a Registration is expected; a null filter throws
        /// NullReferenceException because ToTransport is called on it.
        /// </summary>
        public static implicit operator global::DradeZa.Feed.ServiceContract.Registration(
                RegistrationKeyFilter filter
            )
            => filter.ToTransport();

        public static implicit operator RegistrationKeyFilter(
                global::DradeZa.Feed.ServiceContract.Registration transport
            )
            => new RegistrationKeyFilter(transport);

        #endregion // Transport Conversion
    }

    #endregion // Typed Record<Registration>
}
