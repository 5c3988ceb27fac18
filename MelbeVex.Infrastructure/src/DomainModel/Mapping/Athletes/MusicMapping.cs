/*
 * Maps the Music entity to its table with NHibernate mapping by code, tying each music row to one
 * required competitor and owning its rhythm rows.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Performance;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Athletes;

public class MusicMapping : ClassMapping<Music>
{
    public MusicMapping()
    {
        // HighLow hands out ids from reserved blocks, so a new Music gets its id without a
        // database round trip per insert.
        this.Id(music => music.Id, mapper =>
        {
            mapper.Generator(NHibernate.Mapping.ByCode.Generators.HighLow);
        });
        // MusicGroup, MusicProgramType and the competitor column carry the same unique key name,
        // so the generated schema rejects a second row with an equal triple.
        this.Property(music => music.MusicGroup, mapper =>
        {
            mapper.UniqueKey("CompId,MusicGroup_ProgramType_Unique_Key");
            mapper.NotNullable(true);
        });
        this.Property(music => music.Interpret);
        this.Property(music => music.MusicProgramType, mapper =>
        {
            mapper.UniqueKey("CompId,MusicGroup_ProgramType_Unique_Key");
            mapper.NotNullable(true);
        });
        this.Property(music => music.Title);
        // Inverse leaves the Music_Id_Fk column to the rhythm side, and cascade All saves and
        // deletes rhythms along with their music.
        this.Set(music => music.Rhythms, mapper =>
        {
            mapper.Cascade(NHibernate.Mapping.ByCode.Cascade.All);
            mapper.Inverse(true);
            mapper.Key(keyMapper =>
            {
                keyMapper.Column("Music_Id_Fk");
                keyMapper.Update(true);
                keyMapper.NotNullable(true);
            });
        }, relation =>
        {
            relation.OneToMany();
        });
        this.ManyToOne(mapper => mapper.Competitor, oneMapper =>
        {
            oneMapper.UniqueKey("CompId,MusicGroup_ProgramType_Unique_Key");
            oneMapper.NotNullable(true);
            oneMapper.Column("Competitor_Id");
            oneMapper.Lazy(NHibernate.Mapping.ByCode.LazyRelation.NoProxy);
        });
    }
}
