/*
 * Maps the ExecutedProgram component with NHibernate's by-code API. Its nine scalar properties
 * become columns of the owning entity's table. Units, Deductions and Judgements go to child tables
 * keyed by CompetitorResult_Id. Parent links the component back to its Result.
 */
using MelbeVex.Infrastructure.DomainModel.Performance;

using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Performance
{
    public class ExecutedProgramMapping : ComponentMapping<ExecutedProgram>
    {
        public ExecutedProgramMapping()
        {         

            this.Property(x => x.Duration);
            this.Property(x => x.WarmupTime);
            this.Property(x => x.StartTime);
            this.Property(x => x.SkaterFinished);
            this.Property(x => x.SkaterOnIce);
            this.Property(x => x.StartRecording);
            this.Property(x => x.ScoringDone);
            this.Property(x => x.Bonus);
            this.Property(x => x.VarietyBonus);

            // Units
             this.List(program => program.Units, mapper =>
             {
                 // Saves and deletes cascade to the units, and a unit removed from the list is
                 // deleted rather than left with no owner.
                 mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                 // Because the list is not inverse, this side writes the key and list position.
                 // Update(false) with NotNullable(true) sets the key on insert and never updates
                 // it later.
                 mapper.Inverse(false);
                 mapper.Key(keyMapper =>
                 {
                    keyMapper.Column("CompetitorResult_Id");
                    keyMapper.Update(false);
                    keyMapper.NotNullable(true);
                });                    
                }, relation =>
                    {
                        // A missing unit row is skipped rather than raising an error on load.
                        relation.OneToMany(mapper => mapper.NotFound(NotFoundMode.Ignore));
                    });

            //Deductions
            this.Map(program => program.Deductions, mapper =>
                {
                    // Each map entry is one row, with the map key in DeductionType and the value
                    // in the column named Idx.
                    mapper.Table("ExecutedProgramDeduction");
                    mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                    mapper.Key(keyMapper =>
                    {
                        keyMapper.Column("CompetitorResult_Id");
                    });
                }, index =>
                {
                    index.Element(mapper =>
                    {
                        mapper.Column("DeductionType");
                    });
                }, relation =>
                {
                    relation.Element(mapper =>
                    {
                        mapper.Column("Idx");
                    });
                });


            // Assessments
            this.Set(program => program.Judgements, mapper =>
                {
                    mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                    // Inverse means the judgement side, not this set, is responsible for writing
                    // CompetitorResult_Id.
                    mapper.Inverse(true);
                    mapper.Key(keyMapper =>
                    {
                        keyMapper.Column("CompetitorResult_Id");
                        keyMapper.Update(false);
                        keyMapper.NotNullable(true);
                    });
                }, relation =>
                {
                    relation.OneToMany(mapper => mapper.NotFound(NotFoundMode.Ignore));
                });

            // Fills the component's Result back-reference with the owning entity when it is
            // loaded.
            Parent(program => program.Result);

        }
    }
}
