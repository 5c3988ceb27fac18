namespace DradeZa.Feed.ServiceContract
{
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;
    using Omg.Types;

    /// <summary>
    /// A filter used to obtain Performances.
    /// </summary>
    public class BasePerformanceKeyFilter : ITransportTypeFilter<BasePerformance>
    {
        /// <summary>
        /// Gets or sets the display order compared to other performances.
        /// </summary>
        [Key]
        public int DisplayOrder { get; set; }

        /// <summary>
        /// Gets or sets the type code.
        /// </summary>
        [Key]
        [Bound(20)]
        public string Type { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the subtype code.
        /// </summary>
        [Key]
        [Bound(20)]
        public string Subtype { get; set; } = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="BasePerformanceKeyFilter"/> class.
        /// </summary>
        public BasePerformanceKeyFilter()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BasePerformanceKeyFilter"/> class.
        /// </summary>
        public BasePerformanceKeyFilter(BasePerformance transport)
        {
            // Copies only the key fields, so a filter built from a full record keeps just the
            // parts that identify it. A null transport throws here rather than giving an empty
            // filter.
            this.Type = transport.Type;
            this.Subtype = transport.Subtype;
            this.DisplayOrder = transport.DisplayOrder;
        }

        /// <summary>
        /// Convert the filter into a data transport.
        /// </summary>
        public BasePerformance ToTransport()
        {
            // Only the three key fields are set on the new record; any other field stays at its
            // default, so the result suits matching by key, not publishing data.
            BasePerformance transport = new BasePerformance();
            transport.Type = this.Type;
            transport.Subtype = this.Subtype;
            transport.DisplayOrder = this.DisplayOrder;

			return transport;
        }

        /// <summary>
        /// Implicitly convert the filter to a data transport.
        /// </summary>
        public static implicit operator BasePerformance(BasePerformanceKeyFilter filter)
        {
            // A null filter throws here, so a null reference cannot pass silently through the
            // implicit conversion.
            return filter.ToTransport();
        }

        /// <summary>
        /// Implicitly convert the data transport to a filter.
        /// </summary>
        public static implicit operator BasePerformanceKeyFilter(BasePerformance transport)
        {
            // Every conversion from a record builds a new filter, so later changes to the filter
            // never reach the record.
            return new BasePerformanceKeyFilter(transport);
        }

	}
}
