/*
 * Maps an official's place in one segment, keeping judge number, ISU flag and start-number lock as
 * plain columns outside the key.
 */
using MelbeVex.Infrastructure.DomainModel.Competition;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Athletes;

public class OfficialInSegmentMapping : ClassMapping<OfficialInSegment>
{
    public OfficialInSegmentMapping()
    {
        this.Id(x => x.Id, mapper =>
        {
            mapper.Generator(NHibernate.Mapping.ByCode.Generators.HighLow);
        });
        this.Property(x => x.JudgeId);
        this.Property(x => x.IsISU);
        this.Property(x => x.LockJudgeFromStartNumber);
        // The function, segment and person columns share one unique key, so the same person can't
        // take the same function twice in a segment; both references are required.
        this.Property(x => x.Function, mapper =>
        {
            mapper.Column("OfficialFunction");
            mapper.UniqueKey("OfficialInSegment_Unique_Key");
        });
        this.ManyToOne(x => x.Segment, mapper =>
        {
            mapper.NotNullable(true);
            mapper.Column("Segment_Id");
            mapper.UniqueKey("OfficialInSegment_Unique_Key");
        });
        this.ManyToOne(map => map.Person, mapper =>
        {
            mapper.NotNullable(true);
            mapper.Column("Person_Id");
            mapper.UniqueKey("OfficialInSegment_Unique_Key");
        });
    }
}
