/*
 * Tells NHibernate how a Team is stored: as a joined subclass whose own columns sit in the Team
 * table and share a key with its base row. Scalar properties map to same-named columns, and the
 * nation and club are joined in when a team is loaded. Three dictionaries and a one-to-one
 * reference hang off the team key.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Athletes
{
    public class TeamMapping : JoinedSubclassMapping<Team>
    {
        public TeamMapping()
        {
            Table("Team");
            // The Team row's key column holds the base row's id, so both rows share one primary
            // key value.
            Key(mapper => mapper.Column("Competitor_Id_Pk"));

            Property(team => team.Name);
            Property(team => team.SequenceNumber);
            Property(team => team.ModificationIndicator);
            Property(team => team.ExternalTeamId);
            ManyToOne(x => x.Nation,map =>
            {
                // With no cascade, saving or deleting a team leaves the referenced nation
                // untouched.
                map.Cascade(Cascade.None);
                map.Column("Nation_Id");
                map.Update(true);
                map.Insert(true);
                // Join fetch loads the nation with the team in one outer-joined query instead of a
                // separate select.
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

            Map(team => team.Accreditations, mapper =>
            {
                mapper.Table("AccreditationTeam");
                mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                mapper.Key(keyMapper => keyMapper.Column("Team_Id"));
            }, keyMap =>
            {
                // Each key is an entity referenced through CompetitionSetting_Id, so a team holds
                // at most one accreditation per competition setting.
                keyMap.ManyToMany(mapper => mapper.Column("CompetitionSetting_Id"));
            },
            elementMap =>
            {
                elementMap.Component(mapper =>
                {
                    mapper.Class<DomainModel.Competition.Accreditation>();
                });
            });

            Map(team => team.Members, mapper =>
            {
                mapper.Table("TeamMembers");
                mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                mapper.Key(keyMapper =>
                {
                    keyMapper.Column("Team_Id_Pk_Fk");
                });
            }, relation => 
            {
                // Keys are competitors, so a competitor appears at most once per team.
                relation.ManyToMany(mapper => mapper.Column("Competitor_Id_Pk_Fk"));
            }, relation =>
            {
                relation.Component(mapper =>
                {
                    mapper.Property(member => member.IsInFinal);
                    mapper.Property(member => member.IsInQualification);
                    mapper.Property(member => member.Status);
                    mapper.Property(member => member.ParticipationType);
                    mapper.Property(member => member.OsisId);
                    mapper.ManyToOne(member => member.Competitor, oneMapper=> 
                        {
                            // The formula reads the same column as the dictionary key, so
                            // Competitor is filled from the key without a second writable mapping
                            // of that column. NoLazy loads it immediately rather than as a proxy.
                            oneMapper.Formula("Competitor_Id_Pk_Fk");
                            oneMapper.Lazy(LazyRelation.NoLazy);
                        });
                    mapper.ManyToOne(member => member.Team, oneMapper=>
                        {
                            // Team is read back from the owning key column, pointing each member
                            // at its team.
                            oneMapper.Formula("Team_Id_Pk_Fk");
                        });
                    mapper.Class<TeamMember>();
                });
            });

            OneToOne(mapper=>mapper.TeamRankLegacy, mapper=>
            {
                mapper.Cascade(Cascade.All | Cascade.DeleteOrphans);
                // The rank row is found by matching its Team property to this team, not by a
                // shared primary key.
                mapper.PropertyReference(timeSetting=>timeSetting.Team);
            });

            Map(couple => couple.AdditionalNames, mapper =>
            {
                mapper.Table("AdditionalNamesCompetitor");
                mapper.Cascade(Cascade.All);
                mapper.Key(keyMapper => keyMapper.Column("Competitor_Id"));
            }, keymap =>
            {
                // Keys here are plain values stored in Idx, not entity references.
                keymap.Element(mapper=>mapper.Column("Idx"));
            },
            elementMap =>
            {
                elementMap.Component(mapper =>
                {
                    mapper.Property(name=>name.ShortName);
                    mapper.Property(name=>name.LongName);
                    mapper.Property(name=>name.MediumName);
                    mapper.Class<AdditionalNameCompetitor>();
                    mapper.Insert(true);
                    mapper.Update(true);
                });
            });
        }
    }
}
