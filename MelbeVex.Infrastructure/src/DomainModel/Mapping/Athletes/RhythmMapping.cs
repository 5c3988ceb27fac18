/*
 * Maps the Rhythm entity for NHibernate by code: a hi/lo-generated key, two plain columns and a
 * required many-to-one link to Music through a named foreign key column.
 */
namespace MelbeVex.Infrastructure.DomainModel.Mapping.Athletes
{
    using NHibernate.Mapping.ByCode;
    using NHibernate.Mapping.ByCode.Conformist;

    using MelbeVex.Infrastructure.DomainModel.Performance;

    /// <summary>
    /// NHibernate's automapping concept.
    /// </summary>
    public class RhythmMapping : ClassMapping<Rhythm>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RhythmMapping"/> class.
        /// </summary>
        public RhythmMapping()
        {
            // Hi/lo lets NHibernate assign ids from reserved blocks without a database round trip
            // for each insert.
            Id(rhythm => rhythm.Id, mapper => mapper.Generator(Generators.HighLow));
            // The column name differs from the property, so it is set explicitly; Musical below
            // takes its column name from the property.
            Property(rhythm => rhythm.RhythmType, mapper => { mapper.Column("Rhythm"); });
            Property(rhythm => rhythm.Musical);
            ManyToOne(rhythm => rhythm.Music, mapper =>
                                               {
                                                   mapper.Class(typeof(Music));
                                                   mapper.Column("Music_Id_Fk");
                                                   // The foreign key column is declared not null, so
                                                   // every Rhythm must reference a Music.
                                                   mapper.NotNullable(true);
                                               });
        }
    }
}
