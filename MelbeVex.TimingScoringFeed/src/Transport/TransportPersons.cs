/*
 * Builds one Person record per accredited person, carrying TV, print and scoreboard name variants,
 * legal and passport names, and optional birth, height and residence data. It also builds
 * person-to-organization relations: one for the club, and one for the university only under
 * WinterUniversiade. Relation ids come from the same GetClubId and GetUniversityId calls, with the
 * same names, that the organization feed uses, so the ids line up with those records. Both lists
 * are sent after the loop, persons first and then relations.
 */
using System.Linq;
using MelbeVex.Infrastructure.Common.NamesGenerators;
using MelbeVex.Infrastructure.DomainModel.Athletes;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.TimingScoringFeed.Helper;
using DradeZa.Feed.ServiceContract;
using Gender = MelbeVex.Infrastructure.DomainModel.Athletes.Gender;
using Person = DradeZa.Feed.ServiceContract.Person;

namespace MelbeVex.TimingScoringFeed.Transport;

public class TransportPersons : TransportStateInfoBase, ITransportPersons
{
    public void PublishAllPersons(CompetitionSetting competitionSetting)
    {
        var persons = competitionSetting.PersonAccreditations.Select(x => x.Key);

        var personTransports = new List<Person>();
        var relations = new List<Rel_Person_Organization>();

        foreach (var person in persons)
        {
            // Computed once and reused both in the record and in every relation built for this
            // person.
            var personId = GetPersonId(competitionSetting, person);
            var personTransport = new Person
            {
                PersonId = personId,
                IsCurrent = true,
                GenderId = person.Gender == Gender.Female ? "F" : "M",
                FormattedName = new BaseNamesList
                {
                    TVName = new BaseFormattedName
                    {
                        Name = GetUtf8StartString(TelevisionNamesGenerator.GetNameShortFrom(person), 80),
                        ShortName = GetUtf8StartString(TelevisionNamesGenerator.GetFamilyNameFrom(person), 80),
                        LongName = GetUtf8StartString(TelevisionNamesGenerator.GetNameLongFrom(person), 40)
                    },
                    PrintName = new BaseFormattedName
                    {
                        Name = GetUtf8StartString(PrintNamesGenerator.GetNameShortFrom(person), 80),
                        ShortName = GetUtf8StartString(PrintNamesGenerator.GetNameShortFrom(person), 80),
                        LongName = GetUtf8StartString(PrintNamesGenerator.GetNameLongFrom(person), 40)
                    },
                    SCBName = new BaseFormattedName
                    {
                        Name = GetUtf8StartString(ScoreboardNamesGenerator.GetNameMediumFrom(person), 80),
                        ShortName = GetUtf8StartString(ScoreboardNamesGenerator.GetNameShortFrom(person), 80),
                        LongName = GetUtf8StartString(ScoreboardNamesGenerator.GetNameLongFrom(person), 40)
                    }
                },
                Name = new BaseName
                {
                    FirstName = string.IsNullOrEmpty(person.FirstName) ? string.Empty : GetUtf8StartString(person.FirstName, 30),
                    LastName = string.IsNullOrEmpty(person.LastName) ? string.Empty : GetUtf8StartString(person.LastName, 30)
                },
                PassportName = new BaseName
                {
                    FirstName = string.IsNullOrEmpty(person.PassportGivenName) ? string.Empty : GetUtf8StartString(person.PassportGivenName, 30),
                    LastName = string.IsNullOrEmpty(person.PassportFamilyName) ? string.Empty : GetUtf8StartString(person.PassportFamilyName, 30)
                }
            };

            // Left unset when unknown. IsTimeHidden marks the time part as not to be shown.
            if (person.BirthDate.HasValue)
            {
                personTransport.Birthdate = new BaseDateTime
                {
                    DateTime = person.BirthDate!.Value.ToTsfDate(),
                    IsTimeHidden = true
                };
            }

            if (!string.IsNullOrEmpty(person.CountryOfBirth))
            {
                personTransport.Birth = new BasePlace
                {
                    Place = person.CountryOfBirth
                };
            }

            // A zero or negative height is treated as unknown and left unset.
            if (person.Height > 0)
            {
                personTransport.Height = person.Height;
            }

            // Always set, unlike birth and residence; a missing nationality becomes an empty
            // string.
            personTransport.Nationality = !string.IsNullOrEmpty(person.Nationality) ? person.Nationality : string.Empty;

            if (!string.IsNullOrEmpty(person.CountryOfResidence))
            {
                personTransport.Residence = new BasePlace
                {
                    Place = person.CountryOfResidence
                };
            }

            // Same rule as the organisation feed: a university link only for WinterUniversiade,
            // a club link for any type.
            if (competitionSetting.CompetitionType == CompetitionType.WinterUniversiade && person.Single?.University is not null)
            {
                var universityName = person.Single.University.Name;
                var universityTransport = GetUniversityRelation(personId, universityName);
                relations.Add(universityTransport);
            }

            // A club relation is added for any competition type.
            if (person.Club is not null)
            {
                var clubName = person.Club.Name;
                var clubTransport = GetClubRelation(personId, clubName);
                relations.Add(clubTransport);
            }

            personTransports.Add(personTransport);
        }
        // Nothing is sent if an exception occurs in the loop, because both calls come only after
        // every person is processed.
        BusWrapper.BulkUpdateAndRemove(personTransports);
        BusWrapper.BulkUpdateAndRemove(relations);
    }

    /// <summary>
    /// The id depends only on the club name, so every member of one club gets the same organization
    /// id.
    /// </summary>
    private Rel_Person_Organization GetClubRelation(string personId, string clubName)
    {
        var organisationId = GetClubId(clubName);
        return new Rel_Person_Organization {PersonId = personId, OrganizationId = organisationId};
    }

    private Rel_Person_Organization GetUniversityRelation(string personId, string universityName)
    {
        var organisationId = GetUniversityId(universityName);
        return new Rel_Person_Organization {PersonId = personId, OrganizationId = organisationId};
    }
}
