/*
 * Maps SynchronizedTeam as an NHibernate joined subclass, so its own table holds the team columns
 * and shares its key with the parent competitor row. Nation and club are loaded in the same query,
 * and two dictionaries are stored in side tables: accreditations keyed by competition setting, and
 * additional names keyed by an index.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Athletes;

public class SynchronizedTeamMapping : JoinedSubclassMapping<SynchronizedTeam>
{
    public SynchronizedTeamMapping()
    {
        Table("SynchronizedTeam");

        // Rows are matched to the base-class row through this column when a team is loaded.
        Key(mapper => mapper.Column("Competitor_Id_Pk"));

        Property(team => team.Name);
        Property(team => team.ModificationIndicator);
        Property(team => team.FederationId);

        ManyToOne(team => team.Nation, map =>
        {
            // Saving or deleting a team never saves or deletes the referenced nation.
            map.Cascade(Cascade.None);
            map.Column("Nation_Id");
            map.Update(true);
            map.Insert(true);
            map.Fetch(FetchKind.Join);
        });
        ManyToOne(x => x.Club, map =>
        {
            map.Cascade(Cascade.None);
            map.Column("Club");
            map.Update(true);
            map.Insert(true);
            map.Fetch(FetchKind.Join);
        });

        Map(team => team.Accreditations,
            mapper =>
            {
                mapper.Table("AccreditationSynchronizedTeam");
                // Accreditation rows whose entry is removed from the dictionary are deleted as
                // orphans.
                mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                mapper.Key(keyMapper => keyMapper.Column("SynchronizedTeam_Id"));
            },
            keyMap => keyMap.ManyToMany(mapper =>
            {
                // Each dictionary key is a competition-setting entity, stored by its id.
                mapper.Column("CompetitionSetting_Id");
            }),
            elementMap => elementMap.Component(mapper =>
            {
                mapper.Class<Accreditation>();
            }));

        Map(couple => couple.AdditionalNames,
            mapper =>
            {
                mapper.Table("AdditionalNamesCompetitor");
                // Unlike accreditations, no orphan deletion is set for names.
                mapper.Cascade(Cascade.All);
                mapper.Key(keyMapper => keyMapper.Column("Competitor_Id"));
            },
            keymap => keymap.Element(mapper => mapper.Column("Idx")),
            elementMap => elementMap.Component(mapper =>
            {
                mapper.Property(name => name.ShortName);
                mapper.Property(name => name.LongName);
                mapper.Property(name => name.MediumName);
                mapper.Class<AdditionalNameCompetitor>();
                mapper.Insert(true);
                mapper.Update(true);
            }));
    }
}
