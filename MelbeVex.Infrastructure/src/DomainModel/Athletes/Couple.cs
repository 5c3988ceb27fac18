/*
 * Models a pair competitor built from two Person objects, Lady and Man, and answers the Competitor
 * queries by combining their data. Text results join the two sides with a slash. Accreditations
 * are stored on the couple itself rather than taken from either person. Age and club methods
 * tolerate a missing partner. GetName, GetNation, GetNocCode and GetNocSortCode dereference Lady
 * and Man directly and need both set.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DtoConverter;

namespace MelbeVex.Infrastructure.DomainModel.Athletes
{
    [DataContract(IsReference = true)]
    public class Couple : Competitor
    {
        /// <summary>Accreditations for CompetitionSettings (in the mean time Federations)</summary>
        public virtual IDictionary<MelbeVex.Infrastructure.DomainModel.Competition.CompetitionSetting, Accreditation> Accreditations { get; set; } =
            new Dictionary<MelbeVex.Infrastructure.DomainModel.Competition.CompetitionSetting, Accreditation>();

        public virtual string FederationId { get; set; }

        public override EventGender Gender => EventGender.Mixed;

        public virtual Person Lady { get; set; }

        public virtual Person Man { get; set; }

        public virtual string ModificationIndicator { get; set; }

        public override T Accept<T>(ICompetitorVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }

        public override T Accept<T, TU>(ICompetitorVisitor<T, TU> visitor, TU parameter)
        {
            return visitor.Visit(this, parameter);
        }

        public override Accreditation GetAccreditation(MelbeVex.Infrastructure.DomainModel.Competition.CompetitionEvent competition)
        {
            // A null competition throws; a setting with no entry yields null rather than an
            // exception.
            return Accreditations.ContainsKey(competition.CompetitionSetting) ? Accreditations[competition.CompetitionSetting] : null;
        }

        public override Accreditation GetAccreditation(MelbeVex.Infrastructure.DomainModel.Competition.CompetitionSetting competitionSetting)
        {
            return Accreditations.ContainsKey(competitionSetting) ? Accreditations[competitionSetting] : null;
        }

        public override IDictionary<MelbeVex.Infrastructure.DomainModel.Competition.CompetitionSetting, Accreditation> GetAccreditations()
        {
            // Hands out the live dictionary, so a caller's changes alter this couple.
            return Accreditations;
        }

        public override string GetAge()
        {
            // Each side is formatted on its own and joined. If only the lady's age 20 is known,
            // the result is "20/"; both known gives "20/23". Only when both dates are missing is
            // the result empty.
            var ladyAge = Lady?.BirthDate;
            var manAge = Man?.BirthDate;
            if (!ladyAge.HasValue && !manAge.HasValue)
            {
                return string.Empty;
            }

            var strLadyAge = string.Empty;
            if (ladyAge.HasValue)
            {
                strLadyAge = ladyAge.Value.CalculateAge().ToString(CultureInfo.InvariantCulture);
            }

            var strManAge = string.Empty;
            if (manAge.HasValue)
            {
                strManAge = manAge.Value.CalculateAge().ToString(CultureInfo.InvariantCulture);
            }

            return strLadyAge + "/" + strManAge;
        }

        public override IEnumerable<Person> GetAllPeople()
        {
            // Null partners are included as null entries, so the list always has two items.
            return new List<Person>
            {
                Lady,
                Man
            };
        }

        public override string GetClub()
        {
            // The three club methods follow one pattern: they return empty only when both names
            // are missing or empty. Otherwise they return "A/B", with a missing side left blank,
            // e.g. "A/".
            var clubLady = Lady?.Club?.Name;
            var clubMan = Man?.Club?.Name;
            if (string.IsNullOrEmpty(clubLady) && string.IsNullOrEmpty(clubMan))
            {
                return string.Empty;
            }

            return clubLady + "/" + clubMan;
        }

        public override string GetClub2()
        {
            var clubLady = Lady?.Club?.Name2;
            var clubMan = Man?.Club?.Name2;
            if (string.IsNullOrEmpty(clubLady) && string.IsNullOrEmpty(clubMan))
            {
                return string.Empty;
            }

            return clubLady + "/" + clubMan;
        }

        public override string GetClubShort()
        {
            var clubLady = Lady?.Club?.ShortName;
            var clubMan = Man?.Club?.ShortName;
            if (string.IsNullOrEmpty(clubLady) && string.IsNullOrEmpty(clubMan))
            {
                return string.Empty;
            }

            return clubLady + "/" + clubMan;
        }

        public override int GetExternalId()
        {
            // Unlike Single, which returns its person's Id, this is the couple's own Id.
            return Id;
        }

        public override string GetFederationId()
        {
            return FederationId ?? string.Empty;
        }

        public override string GetName()
        {
            // Each partner appears as uppercased last name then first name, separated by " / ". A
            // null LastName leaves that slot blank.
            return $"{Lady.LastName?.ToUpper()} {Lady.FirstName} / {Man.LastName?.ToUpper()} {Man.FirstName}";
        }

        public override string GetNation()
        {
            var nationLady = Lady.Nation?.NocCode;
            var nationMan = Man.Nation?.NocCode;

            // Equal codes collapse to the lady's long name alone, and that includes both nations
            // missing, which gives null. Different codes give both long names slash-joined;
            // GetNocCode uses the same rule for codes.
            if (nationLady == nationMan)
            {
                return Lady.Nation?.LongName;
            }

            return Lady.Nation?.LongName + "/" + Man.Nation?.LongName;
        }

        public override string GetNocCode()
        {
            var nationLady = Lady.Nation?.NocCode;
            var nationMan = Man.Nation?.NocCode;

            if (nationLady == nationMan)
            {
                return Lady.Nation?.NocCode;
            }

            return Lady.Nation?.NocCode + "/" + Man.Nation?.NocCode;
        }

        public override string GetNocSortCode()
        {
            var nationLady = Lady.Nation?.SortCode ?? string.Empty;
            var nationMan = Man.Nation?.SortCode ?? string.Empty;
            // Each code is padded to three characters, so "AB" and "CDE" give "AB CDE" and a
            // missing nation gives three spaces. Longer codes are not cut, so the six-character
            // width holds only for codes up to three long.
            return nationLady.PadRight(3, ' ') + nationMan.PadRight(3, ' ');
        }

        public override Competitor GetParticipatingCompetitor(Segment segment, Competitor competitor)
        {
            return this;
        }

        public override IList<Competitor> GetParticipatingCompetitors(Segment segment)
        {
            return new List<Competitor>
            {
                this
            };
        }
    }
}
