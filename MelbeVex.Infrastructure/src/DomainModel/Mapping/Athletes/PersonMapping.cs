/*
 * Maps the Person entity to the database with NHibernate mapping-by-code. It covers scalar
 * columns, join-fetched Nation and Club references, a one-to-one Single, and two dictionary
 * tables: accreditations per competition setting and additional names. It also maps two inverse
 * sets of official records that cascade deletes. All of the mapping is declared in the
 * constructor, and the class holds no state of its own.
 */
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using NHibernate.Mapping.ByCode;
using NHibernate.Mapping.ByCode.Conformist;

namespace MelbeVex.Infrastructure.DomainModel.Mapping.Athletes
{
    public class PersonMapping : ClassMapping<Person>
    {
        public PersonMapping()
        {
            // The hi/lo generator hands out ids from blocks reserved in the database, so a new
            // Person gets its id before the insert is flushed.
            Id(x => x.Id, mapper => mapper.Generator(Generators.HighLow));
            Property(x => x.LastName);
            Property(x => x.LastName2);
            Property(x => x.FirstName);
            Property(x => x.FirstName2);
            Property(x => x.PassportFamilyName);
            Property(x => x.PassportGivenName);
            Property(x => x.Gender);
            Property(x => x.BirthDate);
            Property(x => x.CountryOfBirth);
            Property(x => x.PlaceOfBirth);
            Property(x => x.Nationality);
            Property(x => x.Height);
            Property(x => x.CountryOfResidence);
            Property(x => x.FederationId);
            Property(x => x.ModificationIndicator);
            Property(x => x.ExternalPersonId);
            Property(x => x.CityState);

            Property(x => x.OlympicSolidarity);

            // With no cascade, saving or deleting a Person never touches its Nation, so that
            // Nation must already be persistent; the join fetch loads it in the same query as the
            // Person.
            ManyToOne(x => x.Nation, map =>
            {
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

            // Each AccreditationPerson row holds one Accreditation component for one competition
            // setting. The dictionary key is an entity reference stored in CompetitionSetting_Id,
            // and cascade All persists entries with the person.
            Map(x => x.Accreditations,
                mapper =>
                {
                    mapper.Table("AccreditationPerson");
                    mapper.Cascade(Cascade.All);
                    mapper.Key(keyMapper => keyMapper.Column("Person_Id"));
                },
                keymap => keymap.ManyToMany(mapper => mapper.Column("CompetitionSetting_Id")),
                elementMap => elementMap.Component(mapper => mapper.Class<Accreditation>()));

            // The property reference puts the foreign key on the Single side, in its Person
            // property's column, so Person itself stores no column for this link.
            OneToOne(x => x.Single, mapper =>
            {
                mapper.Cascade(Cascade.All);
                mapper.PropertyReference<Person>(single => single.Person);
            });

            // Inverse means the OfficialInCompetition side writes the link, so adding to this set
            // alone stores no link unless that object's own reference is also set. DeleteOrphans
            // deletes any record removed from the set.
            Set(x => x.OfficialInCompetition, mapper =>
            {
                mapper.Cascade(Cascade.DeleteOrphans | Cascade.All);
                mapper.Inverse(true);
                mapper.Key(keyMapper =>
                {
                    keyMapper.Column("CompetitionSetting_Id");
                    keyMapper.Column("Person_Id");
                    keyMapper.Update(true);
                    keyMapper.NotNullable(false);
                });
            }, relation => relation.OneToMany(mapper => mapper.Class(typeof(OfficialInCompetition))));
            
            // Names are keyed by the value in the Idx column of AdditionalNamesPerson, one row per
            // key and person.
            Map(x => x.AdditionalNames,
            mapper =>
            {
                mapper.Table("AdditionalNamesPerson");
                mapper.Cascade(Cascade.All);
                mapper.Key(keyMapper => keyMapper.Column("Person_Id"));
            },
            keymap => keymap.Element(mapper => mapper.Column("Idx")),
            elementMap => elementMap.Component(mapper =>
                {
                    mapper.Property(name => name.ShortName);
                    mapper.Property(name => name.LongName);
                    mapper.Property(name => name.MediumName);
                    mapper.Property(name => name.FamilyName);
                    mapper.Class<AdditionalNamePerson>();
                    mapper.Insert(true);
                    mapper.Update(true);
                }));

            // This set follows the same ownership rules as the competition-level set:
            // OfficialInSegment rows own the link, and orphans are deleted.
            Set(x => x.OfficialsInSegment, mapper =>
            {
                mapper.Cascade(Cascade.DeleteOrphans | Cascade.All);
                mapper.Inverse(true);
                mapper.Key(keyMapper =>
                {
                    keyMapper.Column("Segment_Id");
                    keyMapper.Column("Person_Id");
                    keyMapper.Update(true);
                    keyMapper.NotNullable(false);
                });
            }, relation => relation.OneToMany(mapper => mapper.Class(typeof(OfficialInSegment))));
        }
    }
}
