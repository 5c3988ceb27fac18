/*
 * Keys a BaseMeasurementDateTime by its DateTime value, which is kept as a string marked Bound(29)
 * rather than as a System.DateTime. It converts to and from that transport by copying that one
 * field.
 */
using Omg.Types;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class BaseMeasurementDateTimeKeyFilter : ITransportTypeFilter<BaseMeasurementDateTime>
    {
        [Key, Bound(29)] public string DateTime { get; set; } = string.Empty;

        public BaseMeasurementDateTimeKeyFilter()
        {
        }

        public BaseMeasurementDateTimeKeyFilter(BaseMeasurementDateTime transport)
        {
            DateTime = transport.DateTime;
        }

        /// <summary>
        /// Only DateTime is copied, so every other member of the new transport keeps its
        /// fresh-instance value.
        /// </summary>
        public BaseMeasurementDateTime ToTransport() => new BaseMeasurementDateTime
        {
            DateTime = DateTime
        };

        public static implicit operator BaseMeasurementDateTime(BaseMeasurementDateTimeKeyFilter filter) =>
            filter.ToTransport();

        public static implicit operator BaseMeasurementDateTimeKeyFilter(BaseMeasurementDateTime transport) =>
            new BaseMeasurementDateTimeKeyFilter(transport);
    }
}
