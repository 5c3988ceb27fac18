/*
 * Wraps the three-part key of an AnimalSpecification (SpecieId, CategoryId and CodeId) as a
 * filter. The constructor and ToTransport copy all three fields in each direction, and the
 * implicit casts go through them, so filters and transports convert into each other without
 * explicit calls.
 */
using System;
using DradeZa.Calvilia.Distributed.DataAndMessageBus.Interface;

namespace DradeZa.Feed.ServiceContract
{
    public class AnimalSpecificationKeyFilter : ITransportTypeFilter<AnimalSpecification>
    {
        [Omg.Types.Key]
        public DradeZa.Feed.ServiceContract.AnimalSpecieKind SpecieId { get; set; }

        [Omg.Types.Key]
        [Omg.Types.Bound(20)]
        public System.String CategoryId { get; set; } = String.Empty;

        [Omg.Types.Key]
        [Omg.Types.Bound(20)]
        public System.String CodeId { get; set; } = String.Empty;

        public AnimalSpecificationKeyFilter() { }

        public AnimalSpecificationKeyFilter(AnimalSpecification transport)
        {
            SpecieId = transport.SpecieId;
            CategoryId = transport.CategoryId;
            CodeId = transport.CodeId;
        }

        /// <summary>
        /// Creates a new instance of <see cref="AnimalSpecification"/> that is populated with the values from this filter. 
        /// </summary>
        public AnimalSpecification ToTransport()
        {
            // Only the three key parts are set, and other fields stay at what the
            // AnimalSpecification constructor leaves.
            AnimalSpecification result = new AnimalSpecification();
            result.SpecieId = this.SpecieId;
            result.CategoryId = this.CategoryId;
            result.CodeId = this.CodeId;
            return result;
        }

        public static implicit operator AnimalSpecification(AnimalSpecificationKeyFilter filter)
        {
            return filter.ToTransport();
        }

        public static implicit operator AnimalSpecificationKeyFilter(AnimalSpecification transport)
        {
            return new AnimalSpecificationKeyFilter(transport);
        }
    }
}
