/*
 * Key-only filter for Country: a filter built from a Country keeps its CountryId, and turning it
 * back gives a fresh Country with only CountryId set.
 */
#pragma warning disable 1591

namespace DradeZa.Feed.ServiceContract
{
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class CountryKeyFilter : ITransportTypeFilter<Country>
    {
        [Omg.Types.KeyAttribute()]
        [Omg.Types.BoundAttribute(10)]
        public string CountryId { get; set; } = string.Empty;

        public CountryKeyFilter()
        {
        }

        public CountryKeyFilter(Country transport)
        {
            this.CountryId = transport.CountryId;
        }

        public Country ToTransport()
        {
            // Other Country fields keep whatever the parameterless constructor gives them.
            var transport = new Country();

            transport.CountryId = this.CountryId;

            return transport;
        }

        /// <summary>
        /// A null filter throws NullReferenceException here, since ToTransport is called on it
        /// directly.
        /// </summary>
        public static implicit operator Country(CountryKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator CountryKeyFilter(Country transport)
        {
            return new CountryKeyFilter(transport);
        }
    }
}
