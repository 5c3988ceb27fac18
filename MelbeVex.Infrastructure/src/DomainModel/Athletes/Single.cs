/*
 * Wraps one Person as a competitor and answers every Competitor query from that person's data.
 * Accreditations live on the Person, so one set there is visible through this Single. Club and
 * federation queries null-check the person. Gender, age, name, nation and accreditation queries
 * dereference Person directly and need it set.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using MelbeVex.Infrastructure.DomainModel.Competition;
using MelbeVex.Infrastructure.DtoConverter;

namespace MelbeVex.Infrastructure.DomainModel.Athletes
{
    [DataContract(IsReference = true)]
    public class Single : Competitor
    {
        #region Properties

        /// <summary>
        /// Casts by underlying enum number; throws if Person is null.
        /// </summary>
        public override EventGender Gender => (EventGender)Person.Gender;

        public virtual Person Person { get; set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Leaves Person null; set it before calling members that dereference it.
        /// </summary>
        public Single()
        {
        }

        /// <summary>
        /// Links both directions so the person's Single property points back here; a null person
        /// throws.
        /// </summary>
        public Single(Person person)
        {
            person.Single = this;
            Person = person;
            Person.Single = this;
        }

        #endregion Constructor

        #region Functions

        public override T Accept<T>(ICompetitorVisitor<T> visitor)
        {
            return visitor.Visit(this);
        }

        public override T Accept<T, TU>(ICompetitorVisitor<T, TU> visitor, TU parameter)
        {
            return visitor.Visit(this, parameter);
        }

        public override Accreditation GetAccreditation(Infrastructure.DomainModel.Competition.CompetitionEvent competition)
        {
            return Person.GetAccreditation(competition);
        }

        public override Accreditation GetAccreditation(Infrastructure.DomainModel.Competition.CompetitionSetting competitionSetting)
        {
            return Person.GetAccreditation(competitionSetting);
        }

        public override IDictionary<Infrastructure.DomainModel.Competition.CompetitionSetting, Accreditation> GetAccreditations()
        {
            // Returns the person's own dictionary, or a fresh empty one when that is null; writes
            // to the fresh one are kept nowhere.
            return Person.Accreditations ?? new Dictionary<Infrastructure.DomainModel.Competition.CompetitionSetting, Accreditation>();
        }

        public override string GetAge()
        {
            if (!Person.BirthDate.HasValue)
            {
                return string.Empty;
            }

            // An unknown birth date gives an empty string rather than null; otherwise the age is
            // written with invariant culture.
            return Person.BirthDate.Value.CalculateAge().ToString(CultureInfo.InvariantCulture);
        }

        public override IEnumerable<Person> GetAllPeople()
        {
            return new List<Person>
            {
                Person
            };
        }

        public override string GetClub()
        {
            return Person?.Club?.Name ?? string.Empty;
        }

        public override string GetClub2()
        {
            return Person?.Club?.Name2 ?? string.Empty;
        }

        public override string GetClubShort()
        {
            return Person?.Club?.ShortName ?? string.Empty;
        }

        public override int GetExternalId()
        {
            // The person's Id, not the Single's own Id and not Person.ExternalPersonId.
            return Person.Id;
        }

        public override string GetFederationId()
        {
            return Person?.FederationId ?? string.Empty;
        }

        public override string GetName()
        {
            return Person.LastName?.ToUpper() + " " + Person.FirstName;
        }

        public override string GetNation()
        {
            return Person.Nation?.LongName;
        }

        public override string GetNocCode()
        {
            return Person.Nation?.NocCode;
        }

        public override string GetNocSortCode()
        {
            // Passed through unpadded and possibly null, unlike Couple's padded six-character
            // form.
            return Person.Nation?.SortCode;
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

        #endregion Functions
    }
}
