namespace DradeZa.Feed.ServiceContract
{
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
    using Omg.Types;

    /// <summary>
    /// A Filter used to obtain Periods.
    /// </summary>
    public class BasePeriodKeyFilter : ITransportTypeFilter<BasePeriod>
    {
        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        [Key]
        [Bound(10)]
        public string Code { get; set; } = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="BasePeriodKeyFilter"/> class.
        /// </summary>
        public BasePeriodKeyFilter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasePeriodKeyFilter"/> class.
        /// </summary>
        public BasePeriodKeyFilter(BasePeriod transport)
        {
            // Only the code is copied, since it alone is the key. A null transport throws here
            // rather than giving an empty filter.
            this.Code = transport.Code;
        }

        /// <summary>
        /// Convert the filter into a data transport.
        /// </summary>
        public BasePeriod ToTransport()
        {
            // The new record carries only the code; other fields keep their defaults, so it
            // identifies a period but holds none of its data.
            BasePeriod transport = new BasePeriod();
            transport.Code = this.Code;

			return transport;
        }

        /// <summary>
        /// Implicitly convert the filter to a data transport.
        /// </summary>
        public static implicit operator BasePeriod(BasePeriodKeyFilter filter)
        {
            // A null filter throws here, so a null reference cannot pass silently through the
            // implicit conversion.
            return filter.ToTransport();
        }

        /// <summary>
        /// Implicitly convert the data transport to a filter.
        /// </summary>
        public static implicit operator BasePeriodKeyFilter(BasePeriod transport)
        {
            // Each conversion from a record creates a fresh filter that does not share state with
            // the record.
            return new BasePeriodKeyFilter(transport);
        }

	}
}
