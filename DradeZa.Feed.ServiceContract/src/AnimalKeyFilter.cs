/*
 * Wraps the AnimalId key of an Animal as a filter, and the constructor, ToTransport and both
 * implicit casts copy only that field between filter and transport.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class AnimalKeyFilter : ITransportTypeFilter<Animal>
    {
        [Omg.Types.Key]
        [Omg.Types.Bound(40)]
        public System.String AnimalId { get; set; } = String.Empty;

        public AnimalKeyFilter() { }

        public AnimalKeyFilter(Animal transport)
        {
            AnimalId = transport.AnimalId;
        }

        /// <summary>
        /// Creates a new instance of <see cref="Animal"/> that is populated with the values from this filter. 
        /// </summary>
        public Animal ToTransport()
        {
            Animal result = new Animal();
            result.AnimalId = this.AnimalId;
            return result;
        }

        public static implicit operator Animal(AnimalKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator AnimalKeyFilter(Animal transport)
        {
            // A null Animal throws here because the constructor reads its AnimalId.
            return new AnimalKeyFilter(transport);
        }
    }
}
