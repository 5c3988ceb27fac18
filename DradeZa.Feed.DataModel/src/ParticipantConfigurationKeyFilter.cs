/*
 * Wraps the single key member of ParticipantConfiguration, Id, and converts in both directions. A
 * configuration yields a filter holding its Id, and a filter yields a new default configuration
 * with only Id set. Implicit operators let either stand where the other is expected.
 */
using Omg.Types;
using DradeZa.Feed.DataModel;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.DataModel
{
    public class ParticipantConfigurationKeyFilter : ITransportTypeFilter<ParticipantConfiguration>
    {
        [Key]
        [Bound(128)]
        public string Id { get; set; } = string.Empty;

        public ParticipantConfigurationKeyFilter() {}

        /// <summary>
        /// transport must not be null; only Id is read from it.
        /// </summary>
        public ParticipantConfigurationKeyFilter(ParticipantConfiguration transport)
        {
            Id = transport.Id;
        }

        /// <summary>
        /// Every other member comes from the parameterless constructor: empty sequences, an
        /// UNDEFINED type, zero numbers and a null FailoverGroupName.
        /// </summary>
        public ParticipantConfiguration ToTransport()
        {
            var transport = new ParticipantConfiguration();
            transport.Id = Id;
            return transport;
        }

        public static implicit operator ParticipantConfiguration (ParticipantConfigurationKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator ParticipantConfigurationKeyFilter(ParticipantConfiguration transport)
        {
            return new ParticipantConfigurationKeyFilter(transport);
        }
    }
}
