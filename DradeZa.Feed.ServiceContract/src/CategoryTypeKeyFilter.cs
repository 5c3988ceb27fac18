/*
 * Carries only the key of a CategoryType as an ITransportTypeFilter and converts both ways: the
 * copy constructor and one implicit operator take the key from a transport, while ToTransport and
 * the other operator build a transport holding just that key.
 */
#pragma warning disable 1591

namespace DradeZa.Feed.ServiceContract
{
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class CategoryTypeKeyFilter : ITransportTypeFilter<CategoryType>
    {
        [Omg.Types.KeyAttribute()]
        [Omg.Types.BoundAttribute(40)]
        public string CategoryTypeId { get; set; } = string.Empty;

        public CategoryTypeKeyFilter()
        {
        }

        public CategoryTypeKeyFilter(CategoryType transport)
        {
            this.CategoryTypeId = transport.CategoryTypeId;
        }

        public CategoryType ToTransport()
        {
            var transport = new CategoryType();

            transport.CategoryTypeId = this.CategoryTypeId;

            return transport;
        }

        public static implicit operator CategoryType(CategoryTypeKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator CategoryTypeKeyFilter(CategoryType transport)
        {
            return new CategoryTypeKeyFilter(transport);
        }
    }
}
