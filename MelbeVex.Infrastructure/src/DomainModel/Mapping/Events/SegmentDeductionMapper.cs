using MelbeVex.Infrastructure.DomainModel.Parameters;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Events;

public class SegmentDeductionMapper : ClassMapping<SegmentDeduction>
{
    public SegmentDeductionMapper()
    {
        this.Id(deduction => deduction.Id, mapper => { mapper.Generator(Generators.HighLow); });

        this.Property(deduction => deduction.Name);
        this.Property(deduction => deduction.ShortName);
        this.Property(deduction => deduction.MapIndex);
        this.Property(deduction => deduction.Factor);
        this.Property(deduction => deduction.IsMajorityDeduction);
        this.Property(deduction => deduction.Responsible);
        this.Property(deduction => deduction.Value);
        // Type is required and unique only within its parameter: the database keys it together
        // with SegmentParameter_Id, the list key of the owning parameter.
        this.Property(deduction => deduction.Type, mapper =>
        {
            mapper.NotNullable(true);
        });
    }
}
