/*
 * Wraps an EquipmentId as a filter over Equipment, with the constructor and implicit operators
 * copying that single key between the filter and Equipment.
 */
#pragma warning disable 1591

namespace DradeZa.Feed.ServiceContract
{
    using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

    public class EquipmentKeyFilter : ITransportTypeFilter<Equipment>
    {
        [Omg.Types.KeyAttribute()]
        [Omg.Types.BoundAttribute(40)]
        public string EquipmentId { get; set; } = string.Empty;

        public EquipmentKeyFilter()
        {
        }

        public EquipmentKeyFilter(Equipment transport)
        {
            // Only the id is read; a null transport, where the type allows one, throws here.
            this.EquipmentId = transport.EquipmentId;
        }

        public Equipment ToTransport()
        {
            var transport = new Equipment();

            transport.EquipmentId = this.EquipmentId;

            return transport;
        }

        /// <summary>
        /// Lets a filter be passed wherever an Equipment is expected; each conversion allocates a
        /// new Equipment.
        /// </summary>
        public static implicit operator Equipment(EquipmentKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator EquipmentKeyFilter(Equipment transport)
        {
            return new EquipmentKeyFilter(transport);
        }
    }
}
