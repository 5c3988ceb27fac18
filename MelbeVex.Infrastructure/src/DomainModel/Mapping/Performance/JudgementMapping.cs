/*
 * Maps one judge's marks for NHibernate: grades of execution and deductions go to ordered child
 * tables of enum values, component scores go to a keyed child table, and all three are owned by
 * the judgement through cascades, next to a plain link to the parent competitor result.
 */
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Performance;

public class JudgementMapping : ClassMapping<Infrastructure.DomainModel.Performance.Judgement>
{
    public JudgementMapping()
    {
        Id(x => x.Id, mapper => mapper.Generator(Generators.HighLow));
        Property(x => x.JudgeId);
        
        // As a list, each row stores its position, so grades stay matched to the program's units
        // by index when reloaded.
        List(x => x.GradeOfExecution, mapper =>
            {
                mapper.Table("JudgementsGradeOfExecution");
                mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                mapper.Key(keyMapper => keyMapper.Column("Judgement_Id"));
            },
            relation => relation.Element(mapper =>
            {
                mapper.Type<NHibernate.Type.EnumType<Infrastructure.DomainModel.Performance.GradeOfExecution>>();
                mapper.Column("Judgement_Value");
            }));
        
        Map(x => x.SkatingComponents, mapper =>
            {
                mapper.Table("JudgementSkatingComponent");
                mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                mapper.Key(keyMapper =>
                {
                    keyMapper.Column("Judgement_Id");
                    // Update(false) keeps NHibernate from issuing a separate update to set the key
                    // on existing rows, so the key is written only on insert.
                    keyMapper.Update(false);
                });
            },
            relation => relation.Element(mapper => { mapper.Column("Score"); }));
        
        List(x => x.Deductions, mapper =>
            {
                mapper.Table("JudgementDeduction");
                mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                mapper.Key(keyMapper => keyMapper.Column("Judgement_Id"));
            },
            relation => relation.Element(mapper =>
            {
                mapper.Type<NHibernate.Type.EnumType<Infrastructure.DomainModel.Performance.MajorityDeductionType>>();
                mapper.Column("DeductionType");
            }));
        
        // This link has no cascade or not-null setting, so the competitor result is saved on its
        // own and the column may be empty.
        ManyToOne(x => x.ParentResult, mapper => { mapper.Column("CompetitorResult_Id"); });
    }
}
