/*
 * Captures the key of a Rel_Participant_Participant record, a ParticipantId together with its
 * ParentParticipantId, and moves it between the filter and the record. Reading a record goes
 * through the transport constructor, and writing one goes through ToTransport. The implicit
 * conversions in each direction only call those two members. Both key strings start empty and
 * carry a bound of 40 that nothing in this class checks.
 */
namespace DradeZa.Feed.ServiceContract
{
    #region Typed Record<Rel_Participant_Participant>

    /// <summary>
    /// The generic argument ties this filter to Rel_Participant_Participant for the bus filter
    /// interface.
    /// </summary>
    public class Rel_Participant_ParticipantKeyFilter
        : global::DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface.ITransportTypeFilter<global::DradeZa.Feed.ServiceContract.Rel_Participant_Participant>
    {
        #region INDEX_FIELD: ParticipantId

        /// <summary>
        ///     required property for the 'ParticipantId' field inside a 'Rel_Participant_Participant' record,
        /// </summary>
        [global::Omg.Types.KeyAttribute]
        [global::Omg.Types.BoundAttribute(40)]
        public string ParticipantId { get; set; } = string.Empty;

        #endregion // INDEX_FIELD: ParticipantId
        #region INDEX_FIELD: ParentParticipantId

        /// <summary>
        ///     required property for the 'ParentParticipantId' field inside a 'Rel_Participant_Participant' record,
        /// </summary>
        [global::Omg.Types.KeyAttribute]
        [global::Omg.Types.BoundAttribute(40)]
        public string ParentParticipantId { get; set; } = string.Empty;

        #endregion // INDEX_FIELD: ParentParticipantId

        #region DEFAULT_CONSTRUCTOR: Rel_Participant_ParticipantKeyFilter

        public Rel_Participant_ParticipantKeyFilter()
        {
        }
        #endregion

        #region TRANSPORT_CONSTRUCTOR: Rel_Participant_ParticipantKeyFilter(global::DradeZa.Feed.ServiceContract.Rel_Participant_Participant)

        public Rel_Participant_ParticipantKeyFilter(
                global::DradeZa.Feed.ServiceContract.Rel_Participant_Participant transport
            )
        {
            // Copies the two ids straight across. For a record with ParticipantId "c1" and
            // ParentParticipantId "c0", the filter ends with the same two values.
            ParticipantId = transport.ParticipantId;
            ParentParticipantId = transport.ParentParticipantId;
        }

        #endregion // TRANSPORT_CONSTRUCTOR: Rel_Participant_ParticipantKeyFilter(global::DradeZa.Feed.ServiceContract.Rel_Participant_Participant)

        #region Transport Conversion

        public global::DradeZa.Feed.ServiceContract.Rel_Participant_Participant ToTransport()
        {
            // Only the two key members are set on the new record; anything else the record holds
            // is left as its parameterless construction made it.
            var transport = new global::DradeZa.Feed.ServiceContract.Rel_Participant_Participant();
            transport.ParticipantId = ParticipantId;
            transport.ParentParticipantId = ParentParticipantId;

            return transport;
        }


        public static implicit operator global::DradeZa.Feed.ServiceContract.Rel_Participant_Participant(
                Rel_Participant_ParticipantKeyFilter filter
            )
            => filter.ToTransport();

        /// <summary>
        /// A null filter on the opposite conversion throws NullReferenceException, because that
        /// operator calls ToTransport on it.
        /// </summary>
        public static implicit operator Rel_Participant_ParticipantKeyFilter(
                global::DradeZa.Feed.ServiceContract.Rel_Participant_Participant transport
            )
            => new Rel_Participant_ParticipantKeyFilter(transport);

        #endregion // Transport Conversion
    }

    #endregion // Typed Record<Rel_Participant_Participant>
}
