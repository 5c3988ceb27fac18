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
        // Type carries a unique key and is required: two deductions with the same Type cannot be
        // stored, and a missing Type is rejected on insert.
        this.Property(deduction => deduction.Type, mapper =>
        {
            mapper.UniqueKey("SegmentDeduction_Unique_Key");
            mapper.NotNullable(true);
        });
    }
}
