/*
 * Maps DifficultyCombination with a HighLow id, a Name column and a link to an
 * ElementSynchronizedSkating row.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Performance
{
	public class DifficultyCombinationMapper : ClassMapping<DomainModel.Performance.DifficultyCombination>
    {
        public DifficultyCombinationMapper()
        {
			Id(combination => combination.Id, mapper => mapper.Generator(Generators.HighLow));
			Property(combination => combination.Name);	

			ManyToOne(combination => combination.ElementSynchronizedSkating, mapper =>
			{
				// The target class is set explicitly so Element_Id references
				// ElementSynchronizedSkating; with no NotNullable call the column may be null.
				mapper.Class(typeof(DomainModel.Performance.ElementSynchronizedSkating));
				mapper.Column("Element_Id");
			});	     
      }
	}
}
