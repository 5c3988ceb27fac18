using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DomainModel.Parameters;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Events
{
    /// <summary>
    /// Program component with its factor; MapIndex and Type identify it across lists.
    /// </summary>
    public class SegmentSkatingComponentMapper : ClassMapping<SegmentSkatingComponent>
    {
        public SegmentSkatingComponentMapper()
        {
            Id(component => component.Id,
               mapper => mapper.Generator(NHibernate.Mapping.ByCode.Generators.HighLow));

            Property(component => component.Name);
            Property(component => component.ShortName);
            Property(component => component.MapIndex);
            Property(component => component.Factor);
            Property(component => component.Type,
                     mapper =>
                     {
                         // Type is unique only within its parameter: the database keys it together
                         // with SegmentParameter_Id, the list key of the owning parameter.
                         mapper.NotNullable(true);
                     });
        }
    }
}
