/*
 * Stands in for an Organization by its OrganizationId alone, so callers can pass either type where
 * the other is expected thanks to the paired implicit operators.
 */
#pragma warning disable 1591

namespace DradeZa.Feed.ServiceContract
{
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class OrganizationKeyFilter : ITransportTypeFilter<Organization>
    {
        [Omg.Types.KeyAttribute()]
        [Omg.Types.BoundAttribute(40)]
        public string OrganizationId { get; set; } = string.Empty;

        public OrganizationKeyFilter()
        {
        }

        public OrganizationKeyFilter(Organization transport)
        {
            // Copies the id as is; if the transport holds null, that replaces the empty-string
            // default.
            this.OrganizationId = transport.OrganizationId;
        }

        public Organization ToTransport()
        {
            var transport = new Organization();

            transport.OrganizationId = this.OrganizationId;

            return transport;
        }

        public static implicit operator Organization(OrganizationKeyFilter filter)
        {
            // Throws NullReferenceException for a null filter because ToTransport is invoked on
            // it.
            return filter.ToTransport();
        }

        public static implicit operator OrganizationKeyFilter(Organization transport)
        {
            return new OrganizationKeyFilter(transport);
        }
    }
}
