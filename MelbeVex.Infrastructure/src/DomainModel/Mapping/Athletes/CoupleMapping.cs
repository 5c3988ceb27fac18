/*
 * Maps the Couple entity for NHibernate as a joined subclass, so each couple has its own row
 * joined to its base competitor row by a shared key. Both person references are required, and the
 * two dictionaries are stored in their own tables, one keyed by competition setting and one by an
 * index column.
 */
namespace MelbeVex.Infrastructure.DomainModel.Mapping.Athletes
{
    using MelbeVex.Infrastructure.DomainModel.Athletes;
    using MelbeVex.Infrastructure.DomainModel.Competition;
    using NHibernate.Mapping.ByCode.Conformist;

    /// <summary>
    /// Maps the couple domain model class.
    /// </summary>
    public class CoupleMapping : JoinedSubclassMapping<Couple>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CoupleMapping"/> class.
        /// </summary>
        public CoupleMapping()
        {
            // The couple row's primary key is also the foreign key to its base row, so the two
            // rows share one identity.
            Key(mapper => mapper.Column("Competitor_Id_Pk"));
            Property(x => x.FederationId);
            Property(x => x.ModificationIndicator);
            // NotNullable means a couple cannot be saved without both the lady and the man set.
            ManyToOne(x => x.Lady, mapper => { mapper.NotNullable(true); mapper.Column("PersonLady_Id"); });
            ManyToOne(x => x.Man, mapper => { mapper.NotNullable(true); mapper.Column("PersonMale_Id"); });
            Map(
                couple => couple.Accreditations,
                mapper =>
                {
                    mapper.Table("AccreditationCouple");
                    // DeleteOrphans added to All means removing a dictionary entry deletes its
                    // AccreditationCouple row when the couple is flushed.
                    mapper.Cascade(NHibernate.Mapping.ByCode.Cascade.All | NHibernate.Mapping.ByCode.Cascade.DeleteOrphans);
                    mapper.Key(keyMapper => keyMapper.Column("Couple_Id"));
                },
                keyMap =>
                {
                    // Each key is a reference to a competition setting, so a couple holds at most
                    // one accreditation per setting.
                    keyMap.ManyToMany(mapper => mapper.Column("CompetitionSetting_Id"));
                },
                elementMap =>
                {
                    elementMap.Component(mapper =>
                    {
                        // Accreditation is mapped as a component, so its values live in the
                        // AccreditationCouple row and have no identity of their own.
                        mapper.Class<Accreditation>();
                    });
                });
            // This dictionary's keys are stored as plain values in the Idx column.
            Map(
                couple => couple.AdditionalNames,
                mapper =>
                {
                    mapper.Table("AdditionalNamesCompetitor");
                    mapper.Cascade(NHibernate.Mapping.ByCode.Cascade.All);
                    mapper.Key(keyMapper => keyMapper.Column("Competitor_Id"));
                },
                keymap => keymap.Element(mapper => mapper.Column("Idx")),
                elementMap =>
                {
                    elementMap.Component(mapper =>
                    {
                        mapper.Property(name => name.ShortName);
                        mapper.Property(name => name.LongName);
                        mapper.Property(name => name.MediumName);
                        mapper.Property(name => name.TeamName);
                        mapper.Class<AdditionalNameCompetitor>();
                        mapper.Insert(true);
                        mapper.Update(true);
                    });
                });
        }
    }
}
