/*
 * Holds the single ParticipantId key, bounded at 40, of a BaseTeamMembersDetailedResult, moving it
 * between filter and transport through the copying constructor, ToTransport and the implicit
 * conversions.
 */
namespace DradeZa.Feed.ServiceContract
{
    using Omg.Types;
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class BaseTeamMembersDetailedResultKeyFilter : ITransportTypeFilter<BaseTeamMembersDetailedResult>
    {
        [Key]
        [Bound(40)]
        public string ParticipantId { get; set; } = string.Empty;

        public BaseTeamMembersDetailedResultKeyFilter()
        {
        }

        public BaseTeamMembersDetailedResultKeyFilter(BaseTeamMembersDetailedResult transport)
        {
            this.ParticipantId = transport.ParticipantId;
        }

        public BaseTeamMembersDetailedResult ToTransport()
        {
            // A new transport is created on each call, so changing the returned object never
            // alters this filter. Only ParticipantId is set on it.
            var transport = new BaseTeamMembersDetailedResult();
            transport.ParticipantId = this.ParticipantId;
            return transport;
        }

        public static implicit operator BaseTeamMembersDetailedResult(BaseTeamMembersDetailedResultKeyFilter filter) => filter.ToTransport();
        public static implicit operator BaseTeamMembersDetailedResultKeyFilter(BaseTeamMembersDetailedResult transport) => new BaseTeamMembersDetailedResultKeyFilter(transport);
    }
}
