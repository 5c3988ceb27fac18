namespace DradeZa.Feed.ServiceContract
{
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
    using Omg.Types;

    /// <summary>
    /// A Filter used to obtain Rallies.
    /// </summary>
    public class BaseRallyKeyFilter : ITransportTypeFilter<BaseRally>
    {
        /// <summary>
        /// Gets or sets the  number.
        /// </summary>
        [Key]
        [Bound(5)]
        public string Number { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the rally line.
        /// </summary>
        [Key]
        [Bound(5)]
        public string Line { get; set; } = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseRallyKeyFilter"/> class.
        /// </summary>
        public BaseRallyKeyFilter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseRallyKeyFilter"/> class.
        /// </summary>
        public BaseRallyKeyFilter(BaseRally transport)
        {
            // Number and line are both copied because together they form the key; a filter with
            // only one of them would match a different set of rallies.
            this.Number = transport.Number;
            this.Line = transport.Line;
        }

        /// <summary>
        /// Convert the filter into a data transport.
        /// </summary>
        public BaseRally ToTransport()
        {
            // The new record carries only number and line; other fields stay at their defaults, so
            // it serves as a key rather than full rally data.
            BaseRally transport = new BaseRally();
            transport.Number = this.Number;
            transport.Line = this.Line;

			return transport;
        }

        /// <summary>
        /// Implicitly convert the filter to a data transport.
        /// </summary>
        public static implicit operator BaseRally(BaseRallyKeyFilter filter)
        {
            // A null filter throws here, so a null reference cannot pass silently through the
            // implicit conversion.
            return filter.ToTransport();
        }

        /// <summary>
        /// Implicitly convert the data transport to a filter.
        /// </summary>
        public static implicit operator BaseRallyKeyFilter(BaseRally transport)
        {
            // Each conversion from a record creates a new filter, so editing the filter leaves the
            // source record unchanged.
            return new BaseRallyKeyFilter(transport);
        }

	}
}
